/*
 * Runs the main page's settings screens and footer by setting bound Visibility, title and
 * pivot-index properties, and saves and restores display settings as two ini profiles. Display
 * settings go to DisplayMonitor.ini and DisplayComparison.ini under the YTDisplay section. They
 * are read back through LoadGUISettingDisplayFile1_0, where target 1 selects the monitor keys and
 * target 2 the comparison keys. Settings navigation shares the iRetFlg field: each Navigate method
 * records how deep the user is (0 at the list or closed, 1 on a page, 2 on presets), and
 * NavigateGoBackPage reads it together with MediaCopyMode to decide where Back leads. The footer
 * keeps footerStatus naming the footer panel that is shown, either through NavigateFooter or
 * through the fixed Menu, Thumbnail, Cursor, PenRec cycle. Sheet selection moves one index across
 * two parallel sheet arrays, one for recording and one for replay.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Graphics;
using Windows.Graphics.Imaging;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.System;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Microsoft.Graphics.Canvas;
using MathNet.Numerics;
using Omniace.Models;
using Omniace.UserControls;
using Windows.Devices.Portable;
using Windows.Devices.Enumeration;
using Windows.Foundation;
using System.IO.Compression;
using Microsoft.Toolkit.Uwp.UI.Controls;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        #region LoadGUISettingPrintFile


        #endregion

        #region SaveGUISettingDisplayFile

        /// <summary>
        /// 表示設定ファイルを書き込みます
        /// </summary>
        /// <param name="folderPath"></param>
        public async Task SaveGUISettingDisplayFile(StorageFolder folderPath)
        {
            //モニタ書込み
            Profile file = new Profile();
            // The monitor profile holds the full set of YTDisplay keys; the comparison profile
            // built below repeats the shared grid and line flags but takes its axis notation and
            // TSPBPS flag from the comparison state, and it has no follow-cursor or grid-draw key.
            file.SetProfileValue("YTDisplay", "YTGridColor", YTGridColorIndex.ToString());
            file.SetProfileValue("YTDisplay", "YTGridAuxiliaryLine", YTGridAuxiliaryLineEnable.ToString());
            // YTGridDrawEnable is written as "True" for grid color index 0 and "False" for any
            // other index. LoadGUISettingDisplayFile1_0 reads this key only when YTGridColor is
            // absent, and there it turns True into index 1 and False into index 0.
            if (YTGridColorIndex == 0)
            {
                file.SetProfileValue("YTDisplay", "YTGridDrawEnable", Convert.ToBoolean("true").ToString());
            }
            else
            {
                file.SetProfileValue("YTDisplay", "YTGridDrawEnable", Convert.ToBoolean("false").ToString());
            }
            file.SetProfileValue("YTDisplay", "YTTriggerLineEnable", YTTriggerLineEnable.ToString());
            file.SetProfileValue("YTDisplay", "YTMarkLineEnable", YTMarkLineEnable.ToString());
            file.SetProfileValue("YTDisplay", "YTFollowCursorEnable", YTFollowCursorEnable.ToString());
            file.SetProfileValue("YTDisplay", "YTSearchResultLineEnable", YTSearchResultLineEnable.ToString());
            file.SetProfileValue("YTDisplay", "YTDispTSPBPSEnable", GraphSetting_Monitor.YTDispTSPBPSEnable.ToString());
            // The enum is stored as its integer value so that the cast on reading restores the
            // same member.
            file.SetProfileValue("YTDisplay", "YTXAxisNotation", ((int)YTXAxisNotationMonitor).ToString());
            // The file name must match the name LoadGUISettingDisplayFile looks for in each
            // folder, or the saved monitor settings are never found again.
            await file.Save(folderPath, "DisplayMonitor.ini");

            //モニタ読込み
            YTGridColorIndex = file.GetProfileIntValue("YTDisplay", "YTGridColor", 1);
            // This read-back uses the in-memory profile just filled, so each property is set again
            // from the text written for it. The last argument of each call is the fallback for a
            // key the profile cannot supply: grid color falls back to 1, the auxiliary line and
            // TSPBPS flags to false, and the rest to their current values.
            YTGridAuxiliaryLineEnable = file.GetProfileBoolValue("YTDisplay", "YTGridAuxiliaryLine", false);
            YTTriggerLineEnable = file.GetProfileBoolValue("YTDisplay", "YTTriggerLineEnable", YTTriggerLineEnable);
            YTMarkLineEnable = file.GetProfileBoolValue("YTDisplay", "YTMarkLineEnable", YTMarkLineEnable);
            YTFollowCursorEnable = file.GetProfileBoolValue("YTDisplay", "YTFollowCursorEnable", YTFollowCursorEnable);
            YTSearchResultLineEnable = file.GetProfileBoolValue("YTDisplay", "YTSearchResultLineEnable", YTSearchResultLineEnable);
            YTXAxisNotationMonitor = (XAxisNotationEnum)file.GetProfileIntValue("YTDisplay", "YTXAxisNotation", (int)YTXAxisNotationMonitor);
            GraphSetting_Monitor.YTDispTSPBPSEnable = file.GetProfileBoolValue("YTDisplay", "YTDispTSPBPSEnable", false);

            //コンプ書き込み
            file = new Profile();
            // A fresh Profile is created so that the monitor-only keys, YTFollowCursorEnable and
            // YTGridDrawEnable, do not end up in the comparison file.
            file.SetProfileValue("YTDisplay", "YTGridColor", YTGridColorIndex.ToString());
            file.SetProfileValue("YTDisplay", "YTGridAuxiliaryLine", YTGridAuxiliaryLineEnable.ToString());
            file.SetProfileValue("YTDisplay", "YTTriggerLineEnable", YTTriggerLineEnable.ToString());
            file.SetProfileValue("YTDisplay", "YTMarkLineEnable", YTMarkLineEnable.ToString());
            file.SetProfileValue("YTDisplay", "YTSearchResultLineEnable", YTSearchResultLineEnable.ToString());
            file.SetProfileValue("YTDisplay", "YTXAxisNotation", ((int)YTXAxisNotationComp).ToString());
            file.SetProfileValue("YTDisplay", "YTDispTSPBPSEnable", GraphSetting_Comp.YTDispTSPBPSEnable.ToString());
            // This is saved into the same folder as the monitor file, under the name the loader
            // expects for target 2.
            await file.Save(folderPath, "DisplayComparison.ini");

            //コンプ読込み
            YTXAxisNotationComp = (XAxisNotationEnum)file.GetProfileIntValue("YTDisplay", "YTXAxisNotation", 0);
            // Only the two comparison-specific values are read back here, because the shared grid
            // and line flags were already re-applied from the monitor profile.
            GraphSetting_Comp.YTDispTSPBPSEnable = file.GetProfileBoolValue("YTDisplay", "YTDispTSPBPSEnable", false);
        }
        #endregion

        #region LoadGUISettingDisplayFile

        /// <summary>
        /// 表示設定ファイルを開いて、現在の状態を反映します。
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="target"></param>
        public async Task LoadGUISettingDisplayFile(StorageFolder folderPath, int target, StorageFolder secondFolderPath)
        {
            // Every exception is handled inside this method, either by the per-file empty catches
            // or by the outer handler that writes the message to debug output, so the returned
            // Task never faults.
            try
            {
                Profile file = null;
                // bLoad is not assigned anywhere below, so for the 1.0 target the secondFolderPath
                // block runs on every call.
                bool bLoad = false;

                // Only the 1.0 layout is recognised. Any other target returns at once, reads
                // nothing and leaves every display property as it was.
                if (target == Constant.SystemSettingTarget_1_0)
                {
                    //モニタ読み込み
                    try
                    {
                        // GetFileAsync throws when the file is absent. The empty catch then skips
                        // only this file, so a missing monitor file does not stop the comparison
                        // file from loading.
                        StorageFile attachedFile = await folderPath.GetFileAsync(@"DisplayMonitor.ini");

                        // ファイル読み込み
                        file = new Profile();
                        await file.Open(attachedFile);
                        
                        // Target 1 applies the monitor keys, keeping the current value for most
                        // keys the file lacks.
                        LoadGUISettingDisplayFile1_0(file, 1);
                    }
                    catch (Exception)
                    {
                    }

                    //コンプ読み込み
                    try
                    {
                        StorageFile attachedFile = await folderPath.GetFileAsync(@"DisplayComparison.ini");

                        // ファイル読み込み
                        file = new Profile();
                        await file.Open(attachedFile);
                        
                        // Target 2 applies only the comparison axis notation and the comparison
                        // TSPBPS flag.
                        LoadGUISettingDisplayFile1_0(file, 2);
                    }
                    catch (Exception)
                    {
                    }

                    // Files from secondFolderPath are applied after those from folderPath, so
                    // where both folders hold a file, the second folder's values end up in the
                    // properties. If secondFolderPath is null, the GetFileAsync call throws inside
                    // each try and is ignored, and the values from the first folder remain.
                    if (bLoad == false)
                    {
                        //モニタ読み込み
                        try
                        {
                            StorageFile attachedFile = await secondFolderPath.GetFileAsync(@"DisplayMonitor.ini");

                            // ファイル読み込み
                            file = new Profile();
                        await file.Open(attachedFile);
                            
                            LoadGUISettingDisplayFile1_0(file, 1);
                        }
                        catch (Exception)
                        {
                        }

                        //コンプ読み込み
                        try
                        {
                            StorageFile attachedFile = await secondFolderPath.GetFileAsync(@"DisplayComparison.ini");

                            // ファイル読み込み
                            file = new Profile();
                        await file.Open(attachedFile);
                            
                            LoadGUISettingDisplayFile1_0(file, 2);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    //ファイル不正！
                    //0.9のみ
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Applies one parsed profile to the view model: target 1 is the monitor file, target 2 the
        /// comparison file, and any other value changes nothing. Most reads pass the property's
        /// current value as the fallback, so a key missing from the file leaves that setting
        /// unchanged. The TSPBPS flags instead fall back to false, and the comparison notation
        /// falls back to 0.
        /// </summary>
        private void LoadGUISettingDisplayFile1_0(Profile file, int target)
        {
            if (target == 1)
            {
                //モニタ
                if (file.CheckContainsKey("YTDisplay", "YTGridColor"))
                {
                    // When YTGridColor is present, its integer is used directly as the grid color
                    // index, with 1 if it cannot be read.
                    YTGridColorIndex = file.GetProfileIntValue("YTDisplay", "YTGridColor", 1);
                }
                else
                {
                    // Profiles without YTGridColor carry only the on/off flag. Convert.ToInt32
                    // maps True to index 1 and False to index 0, and a missing flag counts as
                    // true, so a profile with neither key gives index 1.
                    YTGridColorIndex = Convert.ToInt32(file.GetProfileBoolValue("YTDisplay", "YTGridDrawEnable", true));
                }
                YTGridAuxiliaryLineEnable = file.GetProfileBoolValue("YTDisplay", "YTGridAuxiliaryLine", this.YTGridAuxiliaryLineEnable);
                YTTriggerLineEnable = file.GetProfileBoolValue("YTDisplay", "YTTriggerLineEnable", this.YTTriggerLineEnable);
                YTMarkLineEnable = file.GetProfileBoolValue("YTDisplay", "YTMarkLineEnable", this.YTMarkLineEnable);
                YTFollowCursorEnable = file.GetProfileBoolValue("YTDisplay", "YTFollowCursorEnable", this.YTFollowCursorEnable);
                YTSearchResultLineEnable = file.GetProfileBoolValue("YTDisplay", "YTSearchResultLineEnable", this.YTSearchResultLineEnable);
                YTXAxisNotationMonitor = (XAxisNotationEnum)file.GetProfileIntValue("YTDisplay", "YTXAxisNotation", (int)this.YTXAxisNotationMonitor);
                // Unlike the other monitor keys, a missing TSPBPS key resets the flag to false
                // rather than keeping the current value.
                GraphSetting_Monitor.YTDispTSPBPSEnable = file.GetProfileBoolValue("YTDisplay", "YTDispTSPBPSEnable", false);
            }
            else if (target == 2)
            {
                //コンプ
                YTXAxisNotationComp = (XAxisNotationEnum)file.GetProfileIntValue("YTDisplay", "YTXAxisNotation", 0);
                // The comparison profile's grid and line keys are ignored here; those shared
                // properties come only from the monitor file.
                GraphSetting_Comp.YTDispTSPBPSEnable = file.GetProfileBoolValue("YTDisplay", "YTDispTSPBPSEnable", false);
            }
        }

        /// <summary>
        /// Reads a smaller monitor-only set with no YTGridDrawEnable fallback. A missing
        /// YTGridColor gives index 1 and a missing auxiliary-line key gives false, while the
        /// trigger, mark and search-result flags keep their current values. Follow-cursor, axis
        /// notation and TSPBPS are left untouched.
        /// </summary>
        private void LoadGUISettingDisplayFile2_0(Profile file)
        {
            //モニタ
            YTGridColorIndex = file.GetProfileIntValue("YTDisplay", "YTGridColor", 1);
            YTGridAuxiliaryLineEnable = file.GetProfileBoolValue("YTDisplay", "YTGridAuxiliaryLine", false);
            YTTriggerLineEnable = file.GetProfileBoolValue("YTDisplay", "YTTriggerLineEnable", this.YTTriggerLineEnable);
            YTMarkLineEnable = file.GetProfileBoolValue("YTDisplay", "YTMarkLineEnable", this.YTMarkLineEnable);
            YTSearchResultLineEnable = file.GetProfileBoolValue("YTDisplay", "YTSearchResultLineEnable", this.YTSearchResultLineEnable);
        }
        #endregion

        #region SaveGUISettingOtherFile

        #endregion

        #region LoadGUISettingFotherUnit

        /// <summary>
        /// 「その他設定１」ファイルを開いて、現在の状態を反映します。
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="target"></param>
        public async Task LoadGUISettingOther(StorageFolder folderPath, int target, StorageFolder secondFolderPath)
        {
            // LoadGUISettingOtherFile takes the second folder before the target, so its argument
            // order differs from this method's own parameter order.
            await LoadGUISettingOtherFile(folderPath, secondFolderPath, target);
        }
        #endregion

        #region SaveGUISettingCommunicationFile

        #endregion

        #region LoadGUISettingCommunicationFile

        #endregion

        #region SaveGUISettingViewerFile

        /// <summary>
        /// ビューワ設定ファイルを書き込みます
        /// </summary>
        /// <param name="folderPath"></param>
        public async Task SaveGUISettingViewerFile(StorageFolder folderPath)
        {
            // Writing viewer settings is handed entirely to SaveBandFilesAsync with the same
            // folder.
            await SaveBandFilesAsync(folderPath);
        }
        #endregion

        #region LoadGUISettingViewerFile
        /// <summary>
        /// ビューワ設定ファイルを開いて、現在の状態を反映します。
        /// </summary>
        /// <param name="folderPath"></param>
        public async Task LoadGUISettingViewerFile(StorageFolder folderPath, StorageFolder secondFolderPath)
        {
            // Restore receives both folders in the same order, the first folder followed by the
            // second.
            await Restore(folderPath, secondFolderPath);
        }
        #endregion

        #region ShutDownProc

        /// <summary>終了処理に入ったら true (2 回目以降の ShutDownProc を素通りさせる)</summary>
        bool ShutDownFlg;
        /// <summary>
        /// The lock makes the read and the set of ShutDownFlg one step, so two concurrent callers
        /// cannot both see false and both go on.
        /// </summary>
        readonly object LockObj_ShutDown = new object();

        /// <summary>
        /// Only the first call sets the flag, and later calls return at the check. The body has no
        /// await, so it runs on the caller's thread and the returned Task is already complete when
        /// the call returns.
        /// </summary>
        public async Task ShutDownProc()
        {
            lock (LockObj_ShutDown)
            {
                if (ShutDownFlg == true)
                    return;
                ShutDownFlg = true;
            }
        }
        #endregion

        #region ChangeSelectedSheetBtn

        /// <summary>
        /// Advances to the next sheet and wraps to 0 after the last one. With a SheetCount of 4,
        /// index 2 becomes 3 and index 3 becomes 0.
        /// </summary>
        public void ChangeSelectedSheetBtn()
        {
            if (SelectedSheetNumber < Constant.SheetCount - 1)
            {
                SelectedSheetNumber++;
            }
            else
            {
                SelectedSheetNumber = 0;
            }

            // The recording and replay views follow the same index, so SheetSettingArray and
            // SheetSettingArrayReplay must each hold at least SheetCount entries, or this lookup
            // goes out of range.
            SheetSetting = SheetSettingArray[SelectedSheetNumber];
            SheetSettingReplay = SheetSettingArrayReplay[SelectedSheetNumber];
            
            // The counter is incremented on every call, including a wrap-around, so its value
            // changes each time the selection moves.
            ChangeSelectedSheetStatus++;
        }
        #endregion

        #region UpdateSheetSetting

        /// <summary>
        /// Copies the given sheets into one array element by element: into the replay array when
        /// forSaisei is true, and into the recording array otherwise. If the length differs from
        /// that array's Count, nothing changes and no error is raised. A null array throws at the
        /// Length check.
        /// </summary>
        public void UpdateSheetSetting(Sheet[] sheets, Boolean forSaisei)
        {
            int i;

            if (forSaisei == true)
            {
                if (sheets.Length != SheetSettingArrayReplay.Count)
                {
                    return;
                }

                for (i = 0; i < SheetSettingArrayReplay.Count; i++)
                {
                    // Entries are assigned into the existing collection one at a time, so the
                    // collection object itself stays the same.
                    SheetSettingArrayReplay[i] = sheets[i];
                }

                // Points the current replay sheet at the new entry for the selected index; the
                // recording sheet is not touched in this branch.
                SheetSettingReplay = SheetSettingArrayReplay[SelectedSheetNumber];
            }
            else
            {
                if (sheets.Length != SheetSettingArray.Count)
                {
                    return;
                }

                for (i = 0; i < SheetSettingArray.Count; i++)
                {
                    SheetSettingArray[i] = sheets[i];
                }

                // Points the current recording sheet at the new entry for the selected index; the
                // replay sheet is not touched in this branch.
                SheetSetting = SheetSettingArray[SelectedSheetNumber];
            }
        }
        #endregion

        #region Main Control

        #region Data　Select

        /// <summary>
        /// 「DATA SEL」ボタンが押されたときの動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DATASELButton_Click(object sender, RoutedEventArgs e)
        {
            // The checked state toggles, but the record-data selection panel is made visible on
            // every press, including the press that unchecks the button.
            DataSelBtnIsChecked = !DataSelBtnIsChecked;
            VisibilityRecordDataSelect = Visibility.Visible;
        }
        #endregion

        #region モジュールパラメータが変更されたとき
        /// <summary>
        /// Handles a module parameter change event. Only SheetSetting, the selected recording
        /// sheet, is passed the new module parameters; the replay sheet and the other array entries
        /// are not refreshed here.
        /// </summary>
        private void ComRACentral_ModuleParamChanged(object sender, EventArgs e)
        {
            //シートも更新
            SheetSetting.SetSheetSetting(MainControl.RA3100);
        }
        #endregion

        /// <summary>
        /// Each UIF parameter change event refreshes the status through UpdateUIFsParameter_Status,
        /// and the sender and event data are not used.
        /// </summary>
        private void ComRACentral_UIFParameterChanged(object sender, EventArgs e)
        {
            UpdateUIFsParameter_Status();
        }

        #endregion

        #region Navigate(Default)

        /// <summary>
        /// 設定ページを表示する場合に真
        /// </summary>
        public void NavigateNextPage()
        {
            // Opens the settings panel at its top level. iRetFlg 0 makes the next Back close the
            // panel.
            VisibilitySetting = Visibility.Visible;
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_");
            iRetFlg = 0;
        }
        #endregion

        #region Navigate(MainPage)

        /// <summary>
        /// Leaves settings completely and resets each settings sub-panel so that the next open
        /// starts at the list. It also clears the Others pivot selection and any pending copy mode.
        /// </summary>
        public void NavigateMainPage()
        {
            VisibilitySetting = Visibility.Collapsed;
            VisibilitySettingList = Visibility.Visible;
            VisibilitySettingKiroku = Visibility.Collapsed;
            VisibilitySettingPriset = Visibility.Collapsed;
            VisibilitySettingDevice = Visibility.Collapsed;
            VisibilitySettingOthers = Visibility.Collapsed;
            SettingBtnChecked = false;
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_");
            iRetFlg = 0;
            SettingOthersPivotSelectedIndex = Constant.SettingOthersPivotIndex_None;

            SetCopyMode(MediaCopyModeEnum.None);
        }
        #endregion

        #region Navigate(Go Back)

        /// <summary>
        /// 設定メイン画面へ戻ります
        /// </summary>
        public void NavigateGoBackPage()
        {
            // iRetFlg records how deep settings navigation is. With 0, Back closes the panel; with
            // 2, which the preset page sets, or 4, Back returns to the record panel. Any other
            // value, which is 1 from the page methods below, returns to the list unless a copy
            // mode is active.
            if (iRetFlg == 0)
            {
                VisibilitySetting = Visibility.Collapsed;
                SettingBtnChecked = false;
                iRetFlg = 0;
                SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_");
            }
            else if ((iRetFlg == 2) || (iRetFlg == 4))
            {
                // From presets, Back lands on the record panel and drops iRetFlg to 1, so a second
                // Back with no copy mode goes on to the list.
                VisibilitySettingList = Visibility.Collapsed;
                VisibilitySettingKiroku = Visibility.Visible;
                VisibilitySettingPriset = Visibility.Collapsed;
                iRetFlg = 1;
                SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_Record");
            }
            else
            {
                // While a copy mode is set, Back first ends it and returns to the page that
                // started it: the five file copy modes lead to file management, and PrintText
                // leads to the print page.
                switch (MediaCopyMode)
                {
                    case MediaCopyModeEnum.Record:
                    case MediaCopyModeEnum.Image:
                    case MediaCopyModeEnum.Config:
                    case MediaCopyModeEnum.Csv:
                    case MediaCopyModeEnum.Pdf:
                        {
                            SetCopyMode(MediaCopyModeEnum.None);
                            NavigateSettingFileManagementPage();
                            // This case returns early, so the Others pivot index that
                            // NavigateSettingFileManagementPage just set survives instead of being
                            // reset at the end.
                            return;
                        }
                    case MediaCopyModeEnum.PrintText:
                        {
                            SetCopyMode(MediaCopyModeEnum.None);
                            NavigateSettingPrintPage();
                            return;
                        }
                    default:
                        {
                            break;
                        }
                }
                // With no copy mode, Back returns to the settings list and resets iRetFlg to 0, so
                // the following Back closes the panel.
                VisibilitySettingList = Visibility.Visible;
                VisibilitySettingKiroku = Visibility.Collapsed;
                VisibilitySettingDevice = Visibility.Collapsed;
                VisibilitySettingOthers = Visibility.Collapsed;
                iRetFlg = 0;
                SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_");
            }
            // Reached by the 0 branch, the 2 or 4 branch and the list branch, this puts the Others
            // pivot back to its None index.
            SettingOthersPivotSelectedIndex = Constant.SettingOthersPivotIndex_None;
        }
        #endregion

        #region Navigate(Record)

        /// <summary>
        /// 記録設定画面へ
        /// </summary>
        public void NavigateSettingKirokuPage()
        {
            VisibilitySettingList = Visibility.Collapsed;
            VisibilitySettingKiroku = Visibility.Visible;
            VisibilitySettingPrint = Visibility.Collapsed;
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_Record");
            // Pivot index 0 selects this tab of the record panel. The five sibling methods below
            // use 1, 2, 3, 4 and 6 and are otherwise identical.
            KirokuPivotSelectedIndex = 0;
            // iRetFlg 1 sends the next Back to the settings list, or to the copy mode's starting
            // page if a copy mode is active.
            iRetFlg = 1;
        }

        /// <summary>
        /// ch設定リスト画面へ
        /// </summary>
        public void NavigateSettingChListPage()
        {
            VisibilitySettingList = Visibility.Collapsed;
            VisibilitySettingKiroku = Visibility.Visible;
            VisibilitySettingPrint = Visibility.Collapsed;
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_Record");
            KirokuPivotSelectedIndex = 1;
            iRetFlg = 1;
        }

        /// <summary>
        /// シート設定画面へ
        /// </summary>
        public void NavigateSettingSheetPage()
        {
            VisibilitySettingList = Visibility.Collapsed;
            VisibilitySettingKiroku = Visibility.Visible;
            VisibilitySettingPrint = Visibility.Collapsed;
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_Record");
            KirokuPivotSelectedIndex = 2;
            iRetFlg = 1;
        }

        /// <summary>
        /// プリント設定画面へ
        /// </summary>
        public void NavigateSettingPrintPage()
        {
            VisibilitySettingList = Visibility.Collapsed;
            VisibilitySettingKiroku = Visibility.Visible;
            VisibilitySettingPrint = Visibility.Collapsed;
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_Record");
            // The print settings are pivot index 3 of the record panel. NavigateGoBackPage comes
            // here when a PrintText copy mode ends.
            KirokuPivotSelectedIndex = 3;
            iRetFlg = 1;
        }

        /// <summary>
        /// その他記録設定画面へ
        /// </summary>
        public void NavigateSettingOtherRecordingPage()
        {
            VisibilitySettingList = Visibility.Collapsed;
            VisibilitySettingKiroku = Visibility.Visible;
            VisibilitySettingPrint = Visibility.Collapsed;
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_Record");
            KirokuPivotSelectedIndex = 4;
            iRetFlg = 1;
        }

        /// <summary>
        /// コメント定義へ
        /// </summary>
        public void NavigateSettingCommentPage()
        {
            VisibilitySettingList = Visibility.Collapsed;
            VisibilitySettingKiroku = Visibility.Visible;
            VisibilitySettingPrint = Visibility.Collapsed;
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_Record");
            KirokuPivotSelectedIndex = 6;
            iRetFlg = 1;
        }
        #endregion

        #region Navigate(Priset)

        /// <summary>
        /// プリセットへ
        /// </summary>
        public void NavigateSettingPrisetPage()
        {
            // Presets replace the record panel rather than opening inside it. iRetFlg 2 makes Back
            // reopen the record panel instead of the list.
            VisibilitySettingList = Visibility.Collapsed;
            VisibilitySettingKiroku = Visibility.Collapsed;
            VisibilitySettingPriset = Visibility.Visible;
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_Record_ModeSelect");
            iRetFlg = 2;
        }
        #endregion

        #region Navigate(This Devide)

        /// <summary>
        /// 環境設定画面へ
        /// </summary>
        public void NavigateSettingEnvironmentPage()
        {
            VisibilitySettingList = Visibility.Collapsed;
            // The device pivot index is set first, so its pivot already holds the requested tab
            // when the panel becomes visible. The four device methods differ only in this index,
            // and each sets iRetFlg 1.
            SettingDevicePivotSelectedIndex = Constant.SettingDevicePivotIndex_Environment;
            VisibilitySettingDevice = Visibility.Visible;
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_ThisMachine");
            iRetFlg = 1;
        }

        /// <summary>
        /// 通信設定画面へ
        /// </summary>
        public void NavigateSettingConnectionPage()
        {
            VisibilitySettingList = Visibility.Collapsed;
            SettingDevicePivotSelectedIndex = Constant.SettingDevicePivotIndex_Communication;
            VisibilitySettingDevice = Visibility.Visible;
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_ThisMachine");
            iRetFlg = 1;
        }

        /// <summary>
        /// 表示設定画面へ
        /// </summary>
        public void NavigateSettingDisplayPage()
        {
            VisibilitySettingList = Visibility.Collapsed;
            SettingDevicePivotSelectedIndex = Constant.SettingDevicePivotIndex_Display;
            VisibilitySettingDevice = Visibility.Visible;
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_ThisMachine");
            iRetFlg = 1;
        }

        /// <summary>
        /// その他設定画面へ
        /// </summary>
        public void NavigateSettingOtherUnitPage()
        {
            VisibilitySettingList = Visibility.Collapsed;
            SettingDevicePivotSelectedIndex = Constant.SettingDevicePivotIndex_Other;
            VisibilitySettingDevice = Visibility.Visible;
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_ThisMachine");
            iRetFlg = 1;
        }
        #endregion

        #region Navigate(Others)
        /// <summary>
        /// ファイル管理画面へ
        /// </summary>
        public void NavigateSettingFileManagementPage()
        {
            VisibilitySettingList = Visibility.Collapsed;
            VisibilitySettingOthers = Visibility.Visible;
            // File management is the Others tab that NavigateGoBackPage returns to after a file
            // copy mode ends. The four Others methods differ only in the pivot index, and each
            // sets iRetFlg 1.
            SettingOthersPivotSelectedIndex = Constant.SettingOthersPivotIndex_FileManagement;
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_Oter");
            iRetFlg = 1;
        }

        /// <summary>
        /// 整備機能画面へ
        /// </summary>
        public void NavigateSettingMaintenancePage()
        {
            VisibilitySettingList = Visibility.Collapsed;
            VisibilitySettingOthers = Visibility.Visible;
            SettingOthersPivotSelectedIndex = Constant.SettingOthersPivotIndex_Maintenance;
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_Oter");
            iRetFlg = 1;
        }

        /// <summary>
        /// インポートエラー履歴画面へ
        /// </summary>
        public void NavigateSettingHistoryPage()
        {
            VisibilitySettingList = Visibility.Collapsed;
            VisibilitySettingOthers = Visibility.Visible;
            SettingOthersPivotSelectedIndex = Constant.SettingOthersPivotIndex_History;
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_Oter");
            iRetFlg = 1;
        }

        /// <summary>
        /// バージョン情報画面へ
        /// </summary>
        public void NavigateSettingVerPage()
        {
            VisibilitySettingList = Visibility.Collapsed;
            VisibilitySettingOthers = Visibility.Visible;
            SettingOthersPivotSelectedIndex = Constant.SettingOthersPivotIndex_Ver;
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_Oter");
            iRetFlg = 1;
        }
        #endregion

        #region Navigate(File Manegement Copy)

        /// <summary>
        /// ファイル管理画面へ　記録データコピー
        /// </summary>
        public void NavigateSettingFileManagementPage_RecordDataCopy()
        {
            // Only the title changes; panel visibility, pivot index and iRetFlg stay as the file
            // management page left them. The same holds for the two methods below.
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_Management_FileMgmt");
        }

        /// <summary>
        /// ファイル管理画面へ　記録画像コピー
        /// </summary>
        public void NavigateSettingFileManagementPage_ImageDataCopy()
        {
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_Management_FileMgmt");
        }

        /// <summary>
        /// ファイル管理画面へ　設定ファイルコピー
        /// </summary>
        public void NavigateSettingFileManagementPage_ConfigCopy()
        {
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_Management_FileMgmt");
        }

        /// <summary>
        /// 画面データ管１理画面へ　プリント文字列コピー
        /// </summary>
        public void NavigateSettingScreenshotManagePage_PrintTextDataCopy(UctlSettingPrintDet.enPrintSelect inPrintSelect)
        {
            // Shows the printer title and stores which print selection the copy refers to, without
            // changing panel visibility or iRetFlg.
            SettingTitle = ResourceLoader.GetForViewIndependentUse().GetString("SettingTitle_Record_Printer");
            MediaCopyPrintSelect = inPrintSelect;
        }
        #endregion

        /// <summary>
        /// フッターのステータスを更新します。
        /// </summary>
        public void NavigateFooter(FooterStatusEnum nextFooterStatus)
        {
            // Asking for the status that is already current changes nothing.
            if (footerStatus == nextFooterStatus)
            {
                return;
            }
            // The panel for the old status is hidden before the panel for the new one is shown, so
            // only the requested panel is left visible. A status outside the four cases hides
            // nothing.
            switch (footerStatus)
            {
                case FooterStatusEnum.Cursor:
                    VisibilityFotterCursor = Visibility.Collapsed;
                    break;
                case FooterStatusEnum.Menu:
                    VisibilityFotterMenu = Visibility.Collapsed;
                    break;
                case FooterStatusEnum.PenRec:
                    VisibilityFotterCustom = Visibility.Collapsed;
                    break;
                case FooterStatusEnum.Thumbnail:
                    VisibilityFotterThumbnail = Visibility.Collapsed;
                    break;
                default:
                    break;
            }
            // A status outside the four cases shows no panel, but it is still stored below.
            switch (nextFooterStatus)
            {
                case FooterStatusEnum.Cursor:
                    VisibilityFotterCursor = Visibility.Visible;
                    break;
                case FooterStatusEnum.Menu:
                    VisibilityFotterMenu = Visibility.Visible;
                    break;
                case FooterStatusEnum.PenRec:
                    VisibilityFotterCustom = Visibility.Visible;
                    break;
                case FooterStatusEnum.Thumbnail:
                    VisibilityFotterThumbnail = Visibility.Visible;
                    break;
                default:
                    break;
            }
            // footerStatus is updated last so the hide step above always works from the status
            // that was current before.
            footerStatus = nextFooterStatus;
        }

        #region カーソルメニューのボタンイベント
        /// <summary>
        /// This is the Menu to Thumbnail step of the fixed cycle. Like the three methods below, it
        /// hides only the panel of the state it expects to be current and does not read
        /// footerStatus, so it belongs to the Menu state.
        /// </summary>
        public void FotterMenuWaveChenge()
        {
            VisibilityFotterThumbnail = Visibility.Visible;
            VisibilityFotterMenu = Visibility.Collapsed;

            footerStatus = FooterStatusEnum.Thumbnail;
        }

        /// <summary>
        /// This is the Thumbnail to Cursor step of the cycle.
        /// </summary>
        public void FotterMenuThumbnailChenge()
        {
            VisibilityFotterCursor = Visibility.Visible;
            VisibilityFotterThumbnail = Visibility.Collapsed;

            footerStatus = FooterStatusEnum.Cursor;
        }

        /// <summary>
        /// This is the Cursor to PenRec step of the cycle, and the PenRec status shows the custom
        /// footer panel.
        /// </summary>
        public void FotterMenuCursorChenge()
        {
            VisibilityFotterCustom = Visibility.Visible;
            VisibilityFotterCursor = Visibility.Collapsed;

            footerStatus = FooterStatusEnum.PenRec;
        }

        /// <summary>
        /// This is the PenRec to Menu step, which closes the cycle.
        /// </summary>
        public void FotterMenuCustomChenge()
        {
            VisibilityFotterMenu = Visibility.Visible;
            VisibilityFotterCustom = Visibility.Collapsed;

            footerStatus = FooterStatusEnum.Menu;
        }

        #endregion

        #region 記録および表示画面　子局折り返しタブのイベント

        /// <summary>
        /// 「Ch」タブの表示をアクティブにします。
        /// </summary>
        public void ChTabChengeCh()
        {
            // The tab strip art is swapped by loading a new BitmapImage from the app package. The
            // four tab contents are shown one at a time, and color1 marks the active tab's text
            // while color2 marks the other three.
            var uri = new System.Uri("ms-appx:///image/subp_tab_1.png");
            BitmapImage bitmap = new BitmapImage(uri);
            ChTab = bitmap;

            VisibilityTabCh = Visibility.Visible;
            VisibilityTabDegital = Visibility.Collapsed;
            VisibilityTabTrg = Visibility.Collapsed;
            VisibilityTabTools = Visibility.Collapsed;

            ChTabChTxtColor = color1;
            ChTabDegitalTxtColor = color2;
            ChTabTrgTxtColor = color2;
            ChTabToolsTxtColor = color2;
        }

        /// <summary>
        /// 「Degital」タブの表示をアクティブにします。
        /// </summary>
        public void ChTabChengeDegital()
        {
            // The same pattern is used with the second tab image and with the Digital content as
            // the only visible one.
            var uri = new System.Uri("ms-appx:///image/subp_tab_2.png");
            BitmapImage bitmap = new BitmapImage(uri);
            ChTab = bitmap;

            VisibilityTabCh = Visibility.Collapsed;
            VisibilityTabDegital = Visibility.Visible;
            VisibilityTabTrg = Visibility.Collapsed;
            VisibilityTabTools = Visibility.Collapsed;

            ChTabChTxtColor = color2;
            ChTabDegitalTxtColor = color1;
            ChTabTrgTxtColor = color2;
            ChTabToolsTxtColor = color2;
        }

        /// <summary>
        /// 「Degital」タブの右クリック
        /// </summary>
        public void ChTabDegital_RightTapped()
        {
            // Repeats the Digital-tab activation first, so the tab is active even when the dialog
            // is not opened.
            var uri = new System.Uri("ms-appx:///image/subp_tab_2.png");
            BitmapImage bitmap = new BitmapImage(uri);
            ChTab = bitmap;

            VisibilityTabCh = Visibility.Collapsed;
            VisibilityTabDegital = Visibility.Visible;
            VisibilityTabTrg = Visibility.Collapsed;
            VisibilityTabTools = Visibility.Collapsed;

            ChTabChTxtColor = color2;
            ChTabDegitalTxtColor = color1;
            ChTabTrgTxtColor = color2;
            ChTabToolsTxtColor = color2;

            // While the display state is Record, only the tab switch happens. In any other state,
            // the digital view items dialog is opened with this view model passed to it.
            if (GUIDisplayState != GUIDisplayStateEnum.Record)
            {
                UctlSettingSelectDigitalViewItems item = new UctlSettingSelectDigitalViewItems(this);
                item.OpenDialog();
            }
        }


        #endregion
    }
}
