/*
 * Decides whether to show an overwrite prompt after a recording folder is picked, compares two
 * RA3100Structure values field by field, and holds many bindable properties for the chart modes,
 * time axis, footer, removable media and data-selection screens. SetRecDataSelectedFolderName
 * first awaits ValidateRecDataSelectedFolderNameAsync. When its flag is true, it then awaits
 * CheckSaiseiDataChangedDialog, which prompts only if LoadSaiseiRA3100FromCompAsync returns true
 * and saves through SaveGUISettingFiles on Yes. CheckSaiseiDataChanged_RA3100Structure is the
 * comparison that CheckSaiseiDataChanged relies on. Most setters go through Prism's SetProperty,
 * which stores and notifies only on a changed value. The YT/FFT/XY, time-axis and OK setters
 * switch shared Visibility properties and clear each other's flags, and the order of those writes
 * matters.
 */
namespace Omniace.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using Prism.Windows.Mvvm;
    using Windows.Graphics.Imaging;
    using Microsoft.Graphics.Canvas;
    using Microsoft.Graphics.Canvas.UI.Xaml;
    using Windows.Devices.Enumeration;
    using Windows.Storage;
    using Windows.Storage.Search;
    using Windows.UI.Popups;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Media.Imaging;
    using Omniace.Modules;
    using Omniace.Models;
    using Omniace.Views;
    using Windows.UI;
    using Windows.UI.Xaml.Media;

    public partial class MainPageViewModel : ViewModelBase
    {
        #region 読込+補正データの確認ダイアログ制御

        /// <summary>
        /// Shows the overwrite prompt only when CheckSaiseiDataChanged reports a difference between
        /// the saved correction file and the settings just read from the recording folder. When it
        /// returns false (no correction panel, no correction file, or no difference), nothing is
        /// shown.
        /// </summary>
        public async Task CheckSaiseiDataChangedDialog()
        {
            // Compares the record shown now with its saved settings, so with none shown (the
            // first pick) there is nothing to compare, as in CheckCa05Saisei.
            if (RecDataSelectedFolderName == null || RecDataSelectedFolderName == "" || !MainControl.RA3100ForSaisei.Loaded)
            {
                return;
            }

            // Only the Boolean result of LoadSaiseiRA3100FromCompAsync is used here. True leads to
            // the prompt, and false ends the method without any UI and without touching the saved
            // files.
            bool retFlg = await LoadSaiseiRA3100FromCompAsync();

            if (retFlg)
            {
                // 上書き確認
                MessageDialog dlg = new MessageDialog("Verify Overwrite", "Welbetor Omniace Web Application");
                // Choosing Yes runs SaveGUISettingFiles. The dialog itself writes nothing, so
                // all saving depends on that command.
                dlg.Commands.Add(new UICommand("Yes", yesButton =>
                {
                    // 上書きして閉じる
                    _ = SaveGUISettingFiles(0);
                }));
                // No has an empty handler, so declining leaves both the saved files and the
                // in-memory settings as they are.
                dlg.Commands.Add(new UICommand("No", noButton =>
                {
                    // 何も実施しない
                }));

                // Default and cancel both point at index 1 ("No"). Enter, Escape or dismissing the
                // dialog therefore never triggers the overwrite.
                dlg.DefaultCommandIndex = 1;
                dlg.CancelCommandIndex = 1;

                // ShowAsync is awaited, so this method finishes only after the user closes the
                // dialog. The Yes handler discards the Task from SaveGUISettingFiles, so saving
                // may still be running when this method returns, and nothing here observes an
                // exception it throws.
                await dlg.ShowAsync();
            }
        }

        /// <summary>
        /// Read-only from outside. SetRecDataSelectedFolderName is the entry point, so every change
        /// to the folder name also refreshes the dependent UI state below.
        /// </summary>
        public string RecDataSelectedFolderName
        {
            get { return _RecDataSelectedFolderName; }
            private set
            {
                // The private setter is the only write path in this class, so outside code has to
                // go through SetRecDataSelectedFolderName, which awaits validation and loading
                // first.
                _RecDataSelectedFolderName = value;
                // The change notification is raised before the refresh calls below. Views bound to
                // RecDataSelectedFolderName see the new name before any dependent button, footer
                // or input-type state has been rebuilt.
                this.RaisePropertyChanged(nameof(RecDataSelectedFolderName));

                // These refreshes run on every assignment, including reassigning the same name.
                // They read the newly stored folder name, so _RecDataSelectedFolderName must be
                // set before them.
                RecordTypeBtnControl();
                RecordSettingBtnEnableControl();
                UpdateDivSecSaisei();
                UpdateInputDataType();
                UpdateThumbnailChBtnIsEnable();
                UpdateFooterRecordInfo();

                // The zoom-ratio visibility is updated last, after the footer and other state has
                // been rebuilt for the new folder.
                UpdateYTZoomRatioVisibility();
            }
        }

        /// <summary>
        /// Loads the selected folder into RA3100ForSaisei with its settings and then sets the name
        /// (ValidateRecDataSelectedFolderNameAsync), and when saiseiFromKirokuFlg is true, checks
        /// the replay settings against the saved ones (CheckSaiseiDataChangedDialog).
        /// </summary>
        public async Task SetRecDataSelectedFolderName(string recDataSelectedFolderName, bool saiseiFromKirokuFlg)
        {
            // The argument order is reversed compared with this method's parameters: the flag
            // comes first, then the folder name. This call is awaited before the dialog check
            // because CheckSaiseiDataChangedDialog returns early when RecDataSelectedFolderName is
            // still null or empty, or when RA3100ForSaisei is not Loaded.
            await ValidateRecDataSelectedFolderNameAsync(saiseiFromKirokuFlg, recDataSelectedFolderName);

            // When the flag is false, no dialog is shown.
            if (saiseiFromKirokuFlg)
            {
                // Runs after validation has finished, so the comparison sees the folder name and
                // data left by ValidateRecDataSelectedFolderNameAsync and not the previous
                // selection.
                await CheckSaiseiDataChangedDialog();
            }
        }


        /// <summary>
        /// Compares correction data against current data field by field. It returns at the first
        /// mismatch and writes that field to debug output. Loop bounds come from inSaiseiData, so
        /// both structures must have the same slot count, channel counts and unit list length, or
        /// indexing inCompData may go out of range.
        /// </summary>
        private Boolean CheckSaiseiDataChanged_RA3100Structure(RA3100Structure inSaiseiData, RA3100Structure inCompData)
        {
            // Constant.SlotNum fixes the outer loop, so both structures need at least that many
            // Slot entries. Slot[slotCnt].Module is dereferenced on both sides with no null test,
            // and a null module there throws instead of counting as a difference.
            for (int slotCnt = 0; slotCnt < Constant.SlotNum; slotCnt++)
            {
                // The channel count is taken from the correction side's module. A module with zero
                // channels contributes no comparisons.
                for (int chCnt = 0; chCnt < inSaiseiData.Slot[slotCnt].Module.ChannelNum; chCnt++)
                {
                    // The checks run in a fixed order and return at the first difference. For
                    // example, a channel whose colour and name both differ logs only the colour
                    // mismatch, and later channels and slots are not visited.
                    if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].ChannelColorIndex != inCompData.Slot[slotCnt].Module.Channels[chCnt].ChannelColorIndex)
                    {
                        // Slot and channel numbers in the debug text are one-based. For example,
                        // slotCnt 0 with chCnt 2 prints "Slot1Ch3".
                        Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "色不一致");
                        return true;
                    }
                    if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].SheetNo != inCompData.Slot[slotCnt].Module.Channels[chCnt].SheetNo)
                    {
                        Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "枚数不一致");
                        return true;
                    }
                    if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].ViewPosition != inCompData.Slot[slotCnt].Module.Channels[chCnt].ViewPosition)
                    {
                        Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "レンジ上限位置不一致");
                        return true;
                    }
                    if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].ViewRange != inCompData.Slot[slotCnt].Module.Channels[chCnt].ViewRange)
                    {
                        Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "レンジ幅不一致");
                        return true;
                    }
                    if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].ViewMax != inCompData.Slot[slotCnt].Module.Channels[chCnt].ViewMax)
                    {
                        Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "レンジ上限不一致");
                        return true;
                    }
                    if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].ViewMin != inCompData.Slot[slotCnt].Module.Channels[chCnt].ViewMin)
                    {
                        Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "レンジ下限不一致");
                        return true;
                    }
                    // Name and AssignedAreaName are compared with the != operator of their
                    // declared type, exactly as for the numeric range fields above.
                    if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].Name != inCompData.Slot[slotCnt].Module.Channels[chCnt].Name)
                    {
                        Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "名不一致");
                        return true;
                    }
                    if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].AssignedAreaName != inCompData.Slot[slotCnt].Module.Channels[chCnt].AssignedAreaName)
                    {
                        Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "割当て領域名不一致");
                        return true;
                    }
                    if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].ChannelVisibility != inCompData.Slot[slotCnt].Module.Channels[chCnt].ChannelVisibility)
                    {
                        Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "トレース表示有不一致");
                        return true;
                    }
                    if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].WaveInversion != inCompData.Slot[slotCnt].Module.Channels[chCnt].WaveInversion)
                    {
                        Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "反転表示有不一致");
                        return true;
                    }

                    // A null conversion setting on the correction side with non-null current data
                    // counts as a difference. Both null counts as equal.
                    if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting == null && inCompData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting != null)
                    {
                        Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "換算nullと非null不一致");
                        return true;
                    }

                    // Conversion fields are compared only when both sides have a setting. The
                    // inner null check covers the reverse mismatch.
                    if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting != null)
                    {
                        // 換算setting情報は前回がnull、補正情報が非nullは不一致とする
                        if (inCompData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting == null)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "換算nullと非null不一致");
                            return true;
                        }
                        // Only reached when both ConversionSetting values are non-null, so the
                        // member reads from here through ConversionUnitIndex cannot hit a null
                        // setting.
                        if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting.ConversionType != inCompData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting.ConversionType)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "換算モード不一致");
                            return true;
                        }
                        if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting.ConversionGain != inCompData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting.ConversionGain)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "換算ゲイン不一致");
                            return true;
                        }
                        if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting.ConversionOffset != inCompData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting.ConversionOffset)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "換算オフセット不一致");
                            return true;
                        }
                        // The two-point fields BeforeValue1/2 and ConversionValue1/2 are compared
                        // whatever the ConversionType is. A leftover two-point value therefore
                        // counts as a change even while another conversion type is selected.
                        if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting.BeforeValue1 != inCompData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting.BeforeValue1)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "二点換算BeforeValue1不一致");
                            return true;
                        }
                        if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting.BeforeValue2 != inCompData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting.BeforeValue2)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "二点換算BeforeValue2不一致");
                            return true;
                        }
                        if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting.ConversionValue1 != inCompData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting.ConversionValue1)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "二点換算ConversionValue1不一致");
                            return true;
                        }
                        if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting.ConversionValue2 != inCompData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting.ConversionValue2)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "二点換算ConversionValue2不一致");
                            return true;
                        }
                        if (inSaiseiData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting.ConversionUnitIndex != inCompData.Slot[slotCnt].Module.Channels[chCnt].ConversionSetting.ConversionUnitIndex)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "換算単位不一致");
                            return true;
                        }
                    }

                    // Module type 5 channels carry eight sub-channel visibility and area-name
                    // pairs, so they get these extra checks. The casts assume both sides hold that
                    // channel type at the same index, and a null cast result would throw on first
                    // use.
                    if (inSaiseiData.Slot[slotCnt].Module.Type == 5)
                    {
                        ModuleRA30_105Channel saiseiCh = inSaiseiData.Slot[slotCnt].Module.Channels[chCnt] as ModuleRA30_105Channel;
                        ModuleRA30_105Channel compCh = inCompData.Slot[slotCnt].Module.Channels[chCnt] as ModuleRA30_105Channel;

                        // Past the Type test, every comparison uses the two cast locals. Only the
                        // correction side's module Type is tested, so the current side must hold a
                        // ModuleRA30_105Channel at the same slot and channel, or compCh is null
                        // and this line throws.
                        if (saiseiCh.SettingUnit != compCh.SettingUnit)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "単位」不一致");
                            return true;
                        }
                        if (saiseiCh.DispAmp != compCh.DispAmp)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "増幅率不一致");
                            return true;
                        }
                        // All eight sub-channel visibility flags are checked before any area name.
                        // For example, sub-channel 3 differing in both visibility and area name
                        // logs only the visibility line.
                        if (saiseiCh.ChannelCh1Visibility != compCh.ChannelCh1Visibility)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "割当てCh1表示有不一致");
                            return true;
                        }
                        if (saiseiCh.ChannelCh2Visibility != compCh.ChannelCh2Visibility)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "割当てCh2表示有不一致");
                            return true;
                        }
                        if (saiseiCh.ChannelCh3Visibility != compCh.ChannelCh3Visibility)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "割当てCh3表示有不一致");
                            return true;
                        }
                        if (saiseiCh.ChannelCh4Visibility != compCh.ChannelCh4Visibility)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "割当てCh4表示有不一致");
                            return true;
                        }
                        if (saiseiCh.ChannelCh5Visibility != compCh.ChannelCh5Visibility)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "割当てCh5表示有不一致");
                            return true;
                        }
                        if (saiseiCh.ChannelCh6Visibility != compCh.ChannelCh6Visibility)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "割当てCh6表示有不一致");
                            return true;
                        }
                        if (saiseiCh.ChannelCh7Visibility != compCh.ChannelCh7Visibility)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "割当てCh7表示有不一致");
                            return true;
                        }
                        if (saiseiCh.ChannelCh8Visibility != compCh.ChannelCh8Visibility)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "割当てCh8表示有不一致");
                            return true;
                        }
                        if (saiseiCh.ChannelCh1AssignedAreaName != compCh.ChannelCh1AssignedAreaName)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "割当てCh1領域名不一致");
                            return true;
                        }
                        if (saiseiCh.ChannelCh2AssignedAreaName != compCh.ChannelCh2AssignedAreaName)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "割当てCh2領域名不一致");
                            return true;
                        }
                        if (saiseiCh.ChannelCh3AssignedAreaName != compCh.ChannelCh3AssignedAreaName)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "割当てCh3領域名不一致");
                            return true;
                        }
                        if (saiseiCh.ChannelCh4AssignedAreaName != compCh.ChannelCh4AssignedAreaName)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "割当てCh4領域名不一致");
                            return true;
                        }
                        if (saiseiCh.ChannelCh5AssignedAreaName != compCh.ChannelCh5AssignedAreaName)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "割当てCh5領域名不一致");
                            return true;
                        }
                        if (saiseiCh.ChannelCh6AssignedAreaName != compCh.ChannelCh6AssignedAreaName)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "割当てCh6領域名不一致");
                            return true;
                        }
                        if (saiseiCh.ChannelCh7AssignedAreaName != compCh.ChannelCh7AssignedAreaName)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "割当てCh7領域名不一致");
                            return true;
                        }
                        if (saiseiCh.ChannelCh8AssignedAreaName != compCh.ChannelCh8AssignedAreaName)
                        {
                            Debug.WriteLine("■■■ Slot" + (slotCnt + 1) + "Ch" + (chCnt + 1) + "割当てCh8領域名不一致");
                            return true;
                        }
                    }
                }
            }

            // Custom unit entries are compared by index over the correction list's length. Extra
            // entries in the current list are not compared.
            for (int val = 0; val < inSaiseiData.ConversionUnitsCustomList.Count; val++)
            {
                // Elements are compared by index up to the correction list's Count. For example,
                // three correction entries against two current entries index past the end of
                // inCompData's list when val is 2.
                if (inSaiseiData.ConversionUnitsCustomList[val] != inCompData.ConversionUnitsCustomList[val])
                {
                    Debug.WriteLine("■■■ Conversion Unit List" + val + "Index目不一致");
                    return true;
                }

            }

            // Reaching this line means none of the checked fields differed. Any RA3100Structure
            // member not tested above, such as Folder, never makes this method return true.
            return false;
        }

        #endregion

        #region 表示枚数変更
        /// <summary>
        /// Outside replay this always reports 1, whatever value was stored. The stored value is
        /// used only in the Replay display state.
        /// </summary>
        public int DisplayRateX_Den
        {
            get
            {
                // GUIDisplayState is read on every get. Neither this property's setter nor the
                // check here raises a change notification, so views re-read DisplayRateX_Den only
                // when notified from elsewhere.
                if (this.GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    return _DisplayRateX_Den;
                }
                else
                {
                    return 1;
                }
            }
            set
            {
                // The value is stored in any display state, and it only becomes visible through
                // the getter while the state is Replay. For example, storing 4 outside Replay
                // still reads back 1 until the state becomes Replay, then reads 4.
                _DisplayRateX_Den = value;
            }
        }
        // 縦軸表示Index用
        public int DisplayRateX_Index
        {
            get
            {
                return _DisplayRateX_Index;
            }
            set
            {
                // Plain store with no change notification, unlike the SetProperty-backed
                // properties in this class.
                _DisplayRateX_Index = value;
            }
        }
        #endregion

        #region YT 特有プロパティ

        public Visibility YTZoomRatioVisibility 
        {
            get
            {
                return _YTZoomRatioVisibility;
            }
            set
            {
                // UpdateYTZoomRatioVisibility runs as the last step of RecDataSelectedFolderName's
                // setter. Because SetProperty notifies only on an actual change, reassigning the
                // same Visibility does not refresh bindings.
                this.SetProperty(ref _YTZoomRatioVisibility, value);
            }
        }

        /// <summary>
        /// 波形ズーム状態： 縮小
        /// </summary>
        public bool ReducingYTChart { get; set; }

        /// <summary>
        /// YT最大値
        /// </summary>
        public double YTRightEdgePos { get; set; }
        /// <summary>
        /// YT最小値
        /// </summary>
        public double YTLefEdgePos { get; set; }



        public Boolean YtBtnChecked
        {
            get => _YtBtnChecked;
            // Only checking the button switches modes. Unchecking just stores false and leaves the
            // chart visibility as it is.
            set
            {
                if (value)
                {
                    // All three Visibility properties are written explicitly, so exactly one chart
                    // area ends up visible whichever mode was active before.
                    VisibilityYT = Visibility.Visible;
                    VisibilityFFT = Visibility.Collapsed;
                    VisibilityXYBase = Visibility.Collapsed;
                    // Setting the other mode flags to false does not run their mode-switch
                    // branches, so there is no recursion among the three setters.
                    FftBtnChecked = false;
                    XyBaseBtnChecked = false;

                    // For SSD recording, the chosen chart mode is also kept in
                    // SsdSelectedFuncType.
                    if (SelectedRecordType == RecordType.SSD)
                    {
                        // SsdSelectedFuncType is written only for SSD recording. For other record
                        // types it keeps whatever mode was last chosen under SSD.
                        SsdSelectedFuncType = FuncType.Yt;
                    }

                }
                // SetProperty runs after the side effects, so listeners on YtBtnChecked are
                // notified only once the chart visibilities and the other mode flags have already
                // switched.
                this.SetProperty(ref _YtBtnChecked, value);
                // The cursor buttons are re-evaluated after every change, including unchecking.
                UpdateCursorBtnEnabled();
            }
        }

        public Boolean YtBtnIsEnabled
        {
            get => _YtBtnIsEnabled;
            set
            {
                this.SetProperty(ref _YtBtnIsEnabled, value);
            }
        }

        public Boolean FftBtnChecked
        {
            get => _FftBtnChecked;
            set
            {
                // As with YT, only true switches the mode. Storing false leaves every chart
                // visibility untouched, so unchecking the active mode alone leaves no mode button
                // checked while its chart stays visible.
                if (value)
                {
                    VisibilityYT = Visibility.Collapsed;
                    VisibilityFFT = Visibility.Visible;
                    VisibilityXYBase = Visibility.Collapsed;
                    // Assigning false runs YtBtnChecked's setter, which still calls
                    // UpdateCursorBtnEnabled. That call therefore runs before CursorBtnChecked and
                    // CursorValueBtnChecked are cleared below, and before _FftBtnChecked is
                    // stored.
                    YtBtnChecked = false;
                    XyBaseBtnChecked = false;
                    // FFT and XY modes clear both cursor toggles. YT mode leaves them alone and
                    // only refreshes their enabled state.
                    CursorBtnChecked = false;
                    CursorValueBtnChecked = false;

                    if (SelectedRecordType == RecordType.SSD)
                    {
                        SsdSelectedFuncType = FuncType.Fft;
                    }

                }
                this.SetProperty(ref _FftBtnChecked, value);
            }
        }

        public Boolean FftBtnIsEnabled
        {
            get => _FftBtnIsEnabled;
            set
            {
                this.SetProperty(ref _FftBtnIsEnabled, value);
            }
        }

        public Boolean XyBaseBtnChecked
        {
            get => _XyBaseBtnChecked;
            set
            {
                if (value)
                {
                    VisibilityYT = Visibility.Collapsed;
                    VisibilityFFT = Visibility.Collapsed;
                    VisibilityXYBase = Visibility.Visible;
                    // Same order as in FftBtnChecked: YT's setter, and with it
                    // UpdateCursorBtnEnabled, runs before the cursor toggles are cleared and
                    // before _XyBaseBtnChecked is stored.
                    YtBtnChecked = false;
                    FftBtnChecked = false;
                    CursorBtnChecked = false;
                    CursorValueBtnChecked = false;

                    if (SelectedRecordType == RecordType.SSD)
                    {
                        SsdSelectedFuncType = FuncType.Xy;
                    }
                }
                this.SetProperty(ref _XyBaseBtnChecked, value);
            }
        }
        public Boolean XyBtnIsEnabled
        {
            get => _XyBtnIsEnabled;
            set
            {
                this.SetProperty(ref _XyBtnIsEnabled, value);
            }
        }

        /// <summary>
        /// Auto-property with no change notification. The three mode setters write it only when
        /// SelectedRecordType is SSD, and binding it to a view would not refresh on those writes.
        /// </summary>
        public FuncType SsdSelectedFuncType { get; set; }
        #endregion

        #region 時間軸
        /// <summary>
        /// モニター値,時間軸の刻み(div)
        /// </summary>
        public string DivText
        {
            get { return _DivText; }
            set
            {
                this.SetProperty(ref _DivText, value);
            }
        }

        /// <summary>
        /// モニター値,時間軸の刻み(div)
        /// 記録モードのデータを保持する
        /// </summary>
        public string DivTextKiroku
        {
            get { return _DivTextKiroku; }
            set
            {
                // Backing store kept separate from DivText, so the recording-mode value can be
                // held while DivText shows something else. Assigning one of these three never
                // copies into the others here.
                this.SetProperty(ref _DivTextKiroku, value);
            }
        }

        /// <summary>
        /// モニター値,時間軸の刻み(div)
        /// 再生モードのデータを保持する
        /// </summary>
        public string DivTextSaisei
        {
            get { return _DivTextSaisei; }
            set
            {
                this.SetProperty(ref _DivTextSaisei, value);
            }
        }

        /// <summary>
        /// モニター値,芯紙送りinterval(time)
        /// </summary>
        public string PenRecDivText
        {
            get { return _PenRecDivText; }
            set
            {
                this.SetProperty(ref _PenRecDivText, value);
            }
        }

        /// <summary>
        /// モニター値,記録中の芯紙送りinterval(time)
        /// </summary>
        public string PenRecDivTextKiroku
        {
            get { return _PenRecDivTextKiroku; }
            set
            {
                this.SetProperty(ref _PenRecDivTextKiroku, value);
            }
        }

        /// <summary>
        /// モニター値,保存された補正時の芯紙送りinterval(time)
        /// </summary>
        public string PenRecDivTextSaisei
        {
            get { return _PenRecDivTextSaisei; }
            set
            {
                this.SetProperty(ref _PenRecDivTextSaisei, value);
            }
        }
        #endregion

        #region 時間軸設定

        /// <summary>
        /// 時間軸設定ボタンチェック状態
        /// </summary>
        public Boolean DivSecBtnChecked
        {
            get => _DivSecBtnChecked;
            set
            {
                // Opening the time-axis panel hides the footer menu and clears the OK toggle so it
                // can be pressed again.
                if (value)
                {
                    VisibilityFotterDivSecPnl = Visibility.Visible;
                    VisibilityFotterMenu = Visibility.Collapsed;

                    // DivSecOKBtnChecked takes its false path, which only stores the value. No
                    // footer panel is switched back, and the OK button can report a new press as a
                    // change.
                    DivSecOKBtnChecked = false;
                }
                // Storing false runs no branch, so closing the time-axis panel has to come from
                // DivSecOKBtnChecked or other code that sets the footer Visibility properties.
                this.SetProperty(ref _DivSecBtnChecked, value);
            }
        }

        /// <summary>
        /// 時間軸設定ボタン有効状態
        /// </summary>
        public Boolean DivSecBtnEnabled
        {
            get => _DivSecBtnEnabled;
            set
            {
                this.SetProperty(ref _DivSecBtnEnabled, value);
            }
        }

        /// <summary>
        /// 時間軸設定ボタン Visibility
        /// </summary>
        public Visibility VisibilityDivSec
        {
            get => _VisibilityDivSec;
            set
            {
                this.SetProperty(ref _VisibilityDivSec, value);
            }
        }

        /// <summary>
        /// 記録ボタン押下時の時間軸設定ボタン Visibility
        /// </summary>
        public Visibility VisibilityDivSecKiroku
        {
            get => _VisibilityDivSecKiroku;
            set
            {
                this.SetProperty(ref _VisibilityDivSecKiroku, value);
            }
        }

        /// <summary>
        /// 補正ボタン押下時の時間軸設定ボタン Visibility
        /// </summary>
        public Visibility VisibilityDivSecSaisei
        {
            get => _VisibilityDivSecSaisei;
            set
            {
                this.SetProperty(ref _VisibilityDivSecSaisei, value);
            }
        }

        #endregion

        #region 波形配置

        // 入力データのタイプ
        public DataType InputDataType
        {
            get => _InputDataType;
            set
            {
                this.SetProperty(ref _InputDataType, value);
            }
        }

        #endregion

        #region 記録/パネル/補正 ボタン技打制御

        public Boolean NormarBtnIsEnabled
        {
            get => _NormarBtnIsEnabled;
            set
            {
                this.SetProperty(ref _NormarBtnIsEnabled, value);
            }
        }

        public Boolean PpBtnIsEnabled
        {
            get => _PpBtnIsEnabled;
            set
            {
                this.SetProperty(ref _PpBtnIsEnabled, value);
            }
        }

        #endregion

        #region データを選択

        public Boolean DataSelBtnIsChecked
        {
            get => _DataSelBtnIsChecked;
            set
            {
                this.SetProperty(ref _DataSelBtnIsChecked, value);
            }
        }

        /// <summary>
        /// Data選択ボタンの状態
        /// </summary>
        public Boolean DataSelBtnIsEnabled
        {
            get
            {
                return _DataSelBtnIsEnabled;
            }
            set
            {
                // Returns early when the value is unchanged, so no change notification is raised
                // for a repeated assignment.
                if (value == _DataSelBtnIsEnabled)
                {
                    return;
                }

                _DataSelBtnIsEnabled = value;
                // Prism's RaisePropertyChanged with no argument takes the caller's name through
                // CallerMemberName, so the notification is sent for DataSelBtnIsEnabled.
                this.RaisePropertyChanged();
            }
        }

        public Visibility RecordInfoVisibility
        {
            get => _RecordInfoVisibility;
            set
            {
                this.SetProperty(ref _RecordInfoVisibility, value);
            }
        }



        public Boolean SheetBtnIsEnable
        {
            get => _SheetBtnIsEnable;
            set
            {
                this.SetProperty(ref _SheetBtnIsEnable, value);
            }
        }

        #endregion

        #region フッターに表示

        public string FooterRecordName
        {
            get => _FooterRecordName;
            set
            {
                this.SetProperty(ref _FooterRecordName, value);
            }
        }

        public string FooterRecordStartDateTime
        {
            get { return _FooterRecordStartDateTime; }
            set
            {
                this.SetProperty(ref _FooterRecordStartDateTime, value);
            }
        }

        public string FooterRecordEndDateTime
        {
            get { return _FooterRecordEndDateTime; }
            set
            {
                this.SetProperty(ref _FooterRecordEndDateTime, value);
            }
        }

        public Boolean FooterMenuWaveButtonEnabled
        {
            get { return _FooterMenuWaveButtonEnabled; }
            set
            {
                this.SetProperty(ref _FooterMenuWaveButtonEnabled, value);
            }
        }

        #endregion

        #region 時間軸設定 時間軸刻み などの項目操作のために使用

        public IList<string> DivSecList
        {
            // The list returned depends on SamplingDisplayMode. The setter stores into the list
            // for the current mode, so switching modes does not overwrite the other list.
            get => (SamplingDisplayMode == SamplingDisplayModeEnum.Frequency) ? _DivSecListFrequency : _DivSecListPeriod;
            set
            {
                // SamplingDisplayMode is read at assignment time. For example, assigning while in
                // Frequency mode replaces only _DivSecListFrequency. Both branches notify under
                // the name DivSecList, so bindings re-read the getter for the current mode.
                if (SamplingDisplayMode == SamplingDisplayModeEnum.Frequency)
                {
                    this.SetProperty(ref _DivSecListFrequency, value); ;
                }
                else
                {
                    this.SetProperty(ref _DivSecListPeriod, value);
                }

            }
        }

        public IList<string> FeedSpeed
        {
            get { return _FeedSpeedList; }
            set
            {
                // The notification name is FeedSpeed, the property name, not the backing field's
                // name, so bindings must target FeedSpeed.
                this.SetProperty(ref _FeedSpeedList, value);
            }
        }

        /// <summary>
        /// 時間軸設定 OKボタン状態
        /// </summary>
        public Boolean DivSecOKBtnChecked
        {
            get => _DivSecOKBtnChecked;
            set
            {
                if (value)
                {
                    // OK returns to the custom footer when in pen-recording status, otherwise to
                    // the footer menu. Either way the time-axis panel closes and its button is
                    // unchecked.
                    if (this.footerStatus == FooterStatusEnum.PenRec)
                    {
                        // In PenRec footer status the time-axis panel gives way to the custom
                        // footer. The menu footer's visibility is not touched in this branch, and
                        // the custom footer's is not touched in the other.
                        VisibilityFotterCustom = Visibility.Visible;
                        VisibilityFotterDivSecPnl = Visibility.Collapsed;

                    }
                    else
                    {
                        VisibilityFotterMenu = Visibility.Visible;
                        VisibilityFotterDivSecPnl = Visibility.Collapsed;
                    }
                    // DivSecBtnChecked takes its false path, which only stores the value. The OK
                    // setter and the time-axis button setter each clear the other only through
                    // false paths, so they do not call each other in a loop.
                    DivSecBtnChecked = false;
                }
                // True stays stored after the panel closes. It is cleared again when
                // DivSecBtnChecked is next set to true, which is what lets OK be pressed again.
                this.SetProperty(ref _DivSecOKBtnChecked, value);
            }
        }

        /// <summary>
        /// 時間軸設定 選択インデックス
        /// </summary>
        public int DivSecSelectedIndex
        {
            get => _DivSecSelectedIndex;
            set
            {

                // A negative value means "use the stored index for the current record type". For
                // an unknown type the stored index is left unchanged, so the negative value is not
                // stored.
                if (value < 0)
                {
                    // -1 を設定された場合は、記録タイプごとの時間軸インデックスに設定する
                    switch (SelectedRecordType)
                    {
                        case RecordType.Printer:
                            // Example: assigning -1 while SelectedRecordType is Printer and
                            // PrinterDivSecSelectedIndex is 4 stores 4, and the updates below then
                            // run with 4.
                            value = PrinterDivSecSelectedIndex;
                            _DivSecSelectedIndex = value;
                            break;

                        case RecordType.SSD:
                            value = SsdDivSecSelectedIndex;
                            _DivSecSelectedIndex = value;
                            break;

                        case RecordType.Memory:
                            value = MemoryDivSecSelectedIndex;
                            _DivSecSelectedIndex = value;
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    // Non-negative values are stored as given, with no check here against the
                    // length of DivSecList.
                    _DivSecSelectedIndex = value;
                }

                // The follow-up updates run on every assignment, including the negative-value
                // fallback and unchanged values.
                UpdateDivSecMonitor();
                // The preset buttons are reset only while the time-axis panel is visible.
                if (VisibilityFotterDivSecPnl == Visibility.Visible){
                    // True is passed when the panel is visible. With the panel hidden, the preset
                    // buttons keep their current state even though the index has changed.
                    ResetDivsecPresetBtn(true);
                }
                // Runs after the index has been stored and the monitor updated, so the button
                // enabling is decided after the new index is in place.
                this.NormalPPBtnEnableControl();
                // Raised unconditionally, unlike the SetProperty-based setters. An unchanged or
                // fallback value still notifies DivSecSelectedIndex through CallerMemberName.
                this.RaisePropertyChanged();
            }
        }

        public int PrinterDivSecSelectedIndex
        {
            get => _PrinterDivSecSelectedIndex;
            set
            {
                // These per-type indexes are the fallback sources for a negative
                // DivSecSelectedIndex. Setting them does not change DivSecSelectedIndex, which
                // picks up the new value only on its next negative assignment.
                this.SetProperty(ref _PrinterDivSecSelectedIndex, value);
            }
        }

        public AnySpeed PrinterAnySpeed
        {
            get => _PrinterAnySpeed;
            set
            {
                this.SetProperty(ref _PrinterAnySpeed, value);
            }
        }

        public int SsdDivSecSelectedIndex
        {
            get => _SsdDivSecSelectedIndex;
            set
            {
                this.SetProperty(ref _SsdDivSecSelectedIndex, value);
            }
        }

        public int MemoryDivSecSelectedIndex
        {
            get => _MemoryDivSecSelectedIndex;
            set
            {
                this.SetProperty(ref _MemoryDivSecSelectedIndex, value);
            }
        }

        #endregion

        #region FFT

        /// <summary>
        /// FFTの処理中の表示用
        /// </summary>
        public Visibility OverRangeVisibility
        {
            get => _OverRangeVisibility;
            set
            {
                this.SetProperty(ref _OverRangeVisibility, value);
            }
        }
        #endregion

        #region お送りボタン
        /// <summary>
        /// お送りボタン　境界線の色
        /// </summary>
        public SolidColorBrush FeedBtnBorderBrush
        {
            get => _FeedBtnBorderBrush;
            set
            {
                this.SetProperty(ref _FeedBtnBorderBrush, value);
            }
        }

        /// <summary>
        /// お送りボタン　背景色
        /// </summary>
        public SolidColorBrush FeedBtnBackground
        {
            get => _FeedBtnBackground;
            set
            {
                this.SetProperty(ref _FeedBtnBackground, value);
            }
        }

        /// <summary>
        /// お送りボタン　文字色
        /// </summary>
        public SolidColorBrush FeedBtnForeground
        {
            get => _FeedBtnForeground;
            set
            {
                this.SetProperty(ref _FeedBtnForeground, value);
            }
        }

        #endregion

        #region FFT
        /// <summary>
        /// FFTのpivot index
        /// </summary>
        public int FftPivotIndex
        {
            get => _FftPivotIndex;
            set
            {
                this.SetProperty(ref _FftPivotIndex, value);
            }
        }

        public FftWindowCursorEnum FftWindowCursor
        {
            get => _FftWindowCursor;
            set
            {
                this.SetProperty(ref _FftWindowCursor, value);
            }
        }
        #endregion

        #region XY

        public int XyChSettingCurrentChartIndex
        {
            get => _XyChSettingCurrentChartIndex;
            set
            {
                this.SetProperty(ref _XyChSettingCurrentChartIndex, value);
            }
        }

        public int XyChSettingCurrentAxisIndex
        {
            get => _XyChSettingCurrentAxisIndex;
            set
            {
                this.SetProperty(ref _XyChSettingCurrentAxisIndex, value);
            }
        }

        /// <summary>
        /// Plain auto-property: replacing XyBase raises no change notification, unlike the
        /// SetProperty-backed XY members around it.
        /// </summary>
        public XY XyBase { get; set; }

        public Visibility VisibilityXyChSetting
        {
            get => _VisibilityXyChSetting;
            set
            {
                this.SetProperty(ref _VisibilityXyChSetting, value);
            }
        }

        /// <summary>
        /// XY表示 x=0,y=2
        /// </summary>
        public BitmapImage XyDispImg1
        {
            get => _XyDispImg1;

            set
            {
                this.SetProperty(ref _XyDispImg1, value);
            }
        }

        #endregion

        #region リムーバブルメディア

        public BitmapImage ChTab
        {
            get => _ChTab;
            set
            {
                this.SetProperty(ref _ChTab, value);
            }
        }

        public BitmapImage Usb
        {
            get => _Usb;
            set
            {
                this.SetProperty(ref _Usb, value);
            }
        }

        public BitmapImage Sd
        {
            get => _Sd;
            set
            {
                this.SetProperty(ref _Sd, value);
            }
        }

        public Boolean UsbBtnChecked
        {
            get => _UsbBtnChecked;
            set
            {
                // Checking sets the active USB icon and the locked colour. Unchecking sets the
                // disabled icon and the unlocked colour. A new image is created on every set, even
                // with an unchanged value.
                if (value)
                {
                    // The ms-appx scheme resolves against the app package, so these images must be
                    // packaged with the app under the image folder.
                    var uri = new Uri("ms-appx:///image/USB_Active.png", UriKind.Absolute);
                    this.Usb = new BitmapImage(uri);

                    this.UsbColor = new SolidColorBrush(Constant.LockedColor);
                }
                else
                {
                    var uri = new Uri("ms-appx:///image/USB_Disable.png", UriKind.Absolute);
                    this.Usb = new BitmapImage(uri);

                    this.UsbColor = new SolidColorBrush(Constant.UnLockedColor);
                }
                // The icon and colour are updated before _UsbBtnChecked is stored, so listeners on
                // UsbBtnChecked see them already switched. SetProperty then notifies for the flag
                // only if it actually changed.
                this.SetProperty(ref _UsbBtnChecked, value);
            }
        }

        public Boolean SdBtnChecked
        {
            get => _SdBtnChecked;
            set
            {
                if (value)
                {
                    // This URI must match the packaged asset name exactly, spelling included, or
                    // the image will not load.
                    var uri = new Uri("ms-appx:///image/SD_Avtive.png", UriKind.Absolute);
                    this.Sd = new BitmapImage(uri);

                    this.SdColor = new SolidColorBrush(Constant.LockedColor);
                }
                else
                {
                    var uri = new Uri("ms-appx:///image/SD_Disable.png", UriKind.Absolute);
                    this.Sd = new BitmapImage(uri);

                    this.SdColor = new SolidColorBrush(Constant.UnLockedColor);
                }
                // Same order as UsbBtnChecked: Sd and SdColor are replaced first, then the flag is
                // stored and, if changed, notified.
                this.SetProperty(ref _SdBtnChecked, value);
            }
        }

        public SolidColorBrush UsbColor
        {
            get => _UsbColor;
            set
            {
                this.SetProperty(ref _UsbColor, value);
            }
        }

        public SolidColorBrush SdColor
        {
            get => _SdColor;
            set
            {
                this.SetProperty(ref _SdColor, value);
            }
        }

        public Visibility RemovableMediaVisibility
        {
            get => _RemovableMediaVisibility;
            set
            {
                this.SetProperty(ref _RemovableMediaVisibility, value);
            }
        }

        public string RemovableMediaText
        {
            get { return _RemovableMediaText; }
            set
            {
                this.SetProperty(ref _RemovableMediaText, value);
            }
        }

        #endregion

        #region 記録データ選択画面
        // データ選択画面 チャンネルチェックボックスIsCheck Binding用
        public Boolean ChSlot1Ch1Checked
        {
            get => _ChSlot1Ch1Checked;
            set
            {
                // Slot 1 channels 1 to 4 are four separate notifying flags. Setting one does not
                // change the others or any channel data here.
                this.SetProperty(ref _ChSlot1Ch1Checked, value);
            }
        }

        public Boolean ChSlot1Ch2Checked
        {
            get => _ChSlot1Ch2Checked;
            set
            {
                this.SetProperty(ref _ChSlot1Ch2Checked, value);
            }
        }

        public Boolean ChSlot1Ch3Checked
        {
            get => _ChSlot1Ch3Checked;
            set
            {
                this.SetProperty(ref _ChSlot1Ch3Checked, value);
            }
        }

        public Boolean ChSlot1Ch4Checked
        {
            get => _ChSlot1Ch4Checked;
            set
            {
                this.SetProperty(ref _ChSlot1Ch4Checked, value);
            }
        }

        /// <summary>
        /// データ選択ビュー表示状態
        /// </summary>
        public Visibility VisibilityRecordDataSelect
        {
            get => _VisibilityRecordDataSelect;
            set
            {
                this.SetProperty(ref _VisibilityRecordDataSelect, value);
            }
        }

        #endregion

        #region XYデータ選択ダイアログ
        /// <summary>
        /// XYデータ選択ダイアログ　選択データ
        /// </summary>
        public int XyDispDataSelectType
        {
            get => _XyDispDataSelectType;
            set
            {
                this.SetProperty(ref _XyDispDataSelectType, value);
            }
        }
        #endregion
    }
}
