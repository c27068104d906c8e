/*
 * Handles remote record-folder commands for the main page view model. Two validators check a
 * command's string parameters and answer with an ACK or NAK tuple, and CmdRecord deletes recorded
 * data. Each validator first refuses with Busy while a measurement runs or record prohibition is
 * active. It then checks the parameters in order, stops at the first failure and reports that
 * parameter's zero-based index. CmdRecord does no status check of its own and runs its work on the
 * UI dispatcher behind a progress dialog. Folder names are screened by IsSingleFolderName, and the
 * validators also require them to exist on disk.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Windows.Storage;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using static Omniace.Models.Constant.GBMStructure;
using static Omniace.Models.Constant;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Windows.UI.Xaml;
using Windows.Storage.Streams;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Windows.Foundation;
using Windows.Graphics.Imaging;
using Windows.Graphics.Display;
using Windows.Storage.Pickers;
using Windows.Storage.Provider;
using Windows.Graphics.DirectX;
using Windows.UI;
using Windows.UI.Core.Preview;
using Windows.UI.Popups;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.Storage.Search;
using Windows.UI.Composition;
using Windows.UI.Xaml.Hosting;
using Omniace.UserControls;
using System.IO;
using Windows.Media.Core;
using Windows.Media.Playback;
using Windows.Media.Audio;


namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        /// <summary>
        /// The tuple holds success, ACK/NAK mode, error kind, a text that is empty on every path
        /// here and an index, which is -1 for Busy and 0 on every other path of this method.
        /// </summary>
        public async Task<(bool, UICommandMode, UICommandErr, string, int)> CmdMakeRecFolderFile(string[] paramArray)
        {
            // Busy wins over any parameter error, so a bad parameter sent while measuring is still
            // answered with Busy and index -1.
            if (MeasureState != MeasureStateEnum.Idle || MainControl.ComRACentral.GetUIFParameter(GBMUIFParameter.RecordProhibitedActive) == 1) // Rev.250 ﾚｺｰﾄﾞ禁止中は実行不可
            {
                return (false, UICommandMode.NAK, UICommandErr.Busy, "", -1);
            }
            int arrayNoOffset = 0;
            if (paramArray[0 + arrayNoOffset] == String.Empty)                                              // 1ﾊﾟﾗﾒｰﾀ目
            {
                return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", 0);
            }
            else
            {
                // "F" skips every name check and is accepted as it is; any other value must name
                // one existing item under Constant.RecordFolder.
                if (paramArray[0 + arrayNoOffset] != "F")                              //""または"F"であること
                {
                    // Only names of exactly 18 characters pass; a 17- or 19-character name returns
                    // RangeOver.
                    if (paramArray[0 + arrayNoOffset].Length != 18) // === フォルダ名の文字数チェック ===
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0);
                    }
                    if (!IsSingleFolderName(paramArray[0 + arrayNoOffset]))
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0);
                    }
                    // In MFG control mode, the folder the unit reports as its current record
                    // folder is refused.
                    if (MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.MFG &&
                        paramArray[0 + arrayNoOffset] == MainControl.RA3100.RA3100Status.RecordFolderName)           // ﾚｺｰﾄﾞ状態ならREJ
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0);
                    }
                    StorageFolder recordingFolder = await StorageFolder.GetFolderFromPathAsync(Constant.RecordFolder);
                    // TryGetItemAsync yields null for a missing item instead of throwing, and a
                    // file with that name also passes because any item type is accepted.
                    if (await recordingFolder.TryGetItemAsync(paramArray[0 + arrayNoOffset]) == null)
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0);               // ﾌｫﾙﾀﾞ名の存在確認
                    }
                }
            }
            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }

        /// <summary>
        /// Does nothing when the first parameter is empty; otherwise it runs inside
        /// Dispatcher.RunTaskAsync, so the dialog and view-model updates happen on the UI thread.
        /// </summary>
        public async Task CmdRecord(string[] paramArray)
        {
            int arrayNoOffset = 0;
            if (paramArray[0 + arrayNoOffset] != string.Empty)
            {
                int arrayNo = 0;
                await Dispatcher.RunTaskAsync(async () =>            // delete
                {
                    RecordDataInfo info;
                    CmdResult result;

                    var loadingdialog = new UctlMessageDialogBox();
                    loadingdialog.Initialize(this);
                    // The progress dialog is opened before either branch and closed only after the
                    // removal and refresh have finished.
                    loadingdialog.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("RecordedData"), ResourceLoader.GetForViewIndependentUse().GetString("Deleting"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);
                    if (paramArray[arrayNo + arrayNoOffset] == "F")
                    {
                        // Any selected record folder is cleared before the whole record path is
                        // removed.
                        if (RecDataSelectedFolderName != string.Empty)
                        {
                            await SetRecDataSelectedFolderName(string.Empty, false);
                        }
                        info = new RecordDataInfo();
                        // With "F", the fixed D:\Record path is removed rather than a single
                        // folder under Constant.RecordFolder.
                        info.Path = "D:\\Record";
                        result = await info.Remove(this);

                        #region [REV.098]記録実行ﾌｫﾙﾀﾞ作成(MFGﾁｪｯｸﾚｺｰﾄ用)
                        //--------------------------------------------
                        // [REV.098]記録実行ﾌｫﾙﾀﾞ作成(MFGﾁｪｯｸﾚｺｰﾄ用)
                        //--------------------------------------------
                        if (this.MainControl.RA3100.RA3100Status.ControlModeStatus == RA3100RecordParameter.ControlModeEnum.MFG)
                        {
                            // After the removal in MFG mode, command E28 is sent through
                            // SendCmdRetRetry. A non-ACK result is only written to UIErrorFile,
                            // and the refresh below still runs.
                            result = await MainControl.ComRACentral.SendCmdRetRetry(CommandCode.E28, "", 60000, 10, 1000);
                            if (result.Ret != CmdResult.Result.ACK)
                            {
                                await UIErrorFile.OutputText("Failed to make record folder.");
                            }
                        }
                        #endregion
                        // Setting folderchanged before UpdateRecordDataInfos(true) and
                        // SetCheckRecParam lets both see that the folder contents changed.
                        folderchanged = true;
                        await this.UpdateRecordDataInfos(true);
                        await this.SetCheckRecParam();
                    }
                    else
                    {
                        // IsSingleFolderName is the only guard here. An unusable name skips the
                        // removal, but folderchanged and the refresh still happen.
                        if (IsSingleFolderName(paramArray[arrayNo + arrayNoOffset]))
                        {
                            info = new RecordDataInfo();
                            // The path is built by plain concatenation, so the name is appended
                            // directly to Constant.RecordFolder.
                            info.Path = Constant.RecordFolder + paramArray[arrayNo + arrayNoOffset];
                            result = await info.Remove(this);
                        }
                        folderchanged = true;
                        await this.UpdateRecordDataInfos(true);
                        await this.SetCheckRecParam();
                    }
                    loadingdialog.CloseDialog();
                });
            }
        }


        /// <summary>
        /// ﾌｫﾙﾀﾞの存在確認
        /// param1 ﾚｺｰﾄﾞﾌｫﾙﾀﾞ(0)/CSVﾌｫﾙﾀﾞ(1)
        /// param2 ﾌｫﾙﾀﾞ数(0/1)
        /// param3 STX～ETXで囲まれたﾌｫﾙﾀﾞ名
        /// </summary>
        /// <param name="paramArray">String[] パラメーター</param>
        /// <returns>戻り値あり</returns>
        public async Task<(bool, UICommandMode, UICommandErr, string, int)> CmdCr(string[] paramArray)
        {
            if (MeasureState != MeasureStateEnum.Idle || MainControl.ComRACentral.GetUIFParameter(GBMUIFParameter.RecordProhibitedActive) == 1) // Rev.250 ﾚｺｰﾄﾞ禁止中は実行不可
            {
                return (false, UICommandMode.NAK, UICommandErr.Busy, "", -1);
            }
            int arrayNoOffset = 0;

            int qty = 0;
            int csv = 0;

            // For each of the first two parameters, a missing index or an empty string gives
            // ParamDefect, and an unparsable value or one outside 0..1 gives RangeOver.
            if (paramArray.Length <= 0 + arrayNoOffset)                                 // 1ﾊﾟﾗﾒｰﾀ目
            {
                return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", 0);
            }
            else if (paramArray[0 + arrayNoOffset] == string.Empty)
            {
                return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", 0);
            }
            else
            {
                // ﾌｫﾙﾀﾞ/CSVﾌｫﾙﾀﾞ
                if (int.TryParse(paramArray[0 + arrayNoOffset], out csv) == false || csv < 0 || csv > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0);
                }
            }

            if (paramArray.Length <= 1 + arrayNoOffset)                                 // 2ﾊﾟﾗﾒｰﾀ目
            {
                return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", 1);
            }
            else if (paramArray[1 + arrayNoOffset] == string.Empty)
            {
                return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", 1);
            }
            else
            {
                // ﾌｫﾙﾀﾞﾚｺｰﾄﾞ数
                if (int.TryParse(paramArray[1 + arrayNoOffset], out qty) == false || qty < 0 || qty > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 1);
                }
            }

            // Without a third parameter, the command succeeds only when qty is 0; with qty 1 the
            // missing name is ParamDefect at index 2.
            if (paramArray.Length <= 2 + arrayNoOffset)                                 // 3ﾊﾟﾗﾒｰﾀ目
            {
                if (qty == 0)
                {
                    return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
                }
                else
                {
                    return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", 2);
                }
            }
            else if (paramArray[2 + arrayNoOffset] == string.Empty)
            {
                if (qty == 0)
                {
                    return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
                }
                else
                {
                    return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", 2);
                }
            }
            else
            {
                // ﾌｫﾙﾀﾞ名リスト
                string folder;

                // A name that is present is fully checked even when qty is 0.
                folder = string.Empty;
                // The comparison is against character code 2. A name list that does not begin with
                // STX is rejected.
                if (paramArray[2 + arrayNoOffset][0] != 02) // STX
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 2);
                }

                bool e = false;
                // The name may have been split across several array elements, so elements are
                // rejoined with commas until an ETX appears. Characters after ETX in that element
                // are dropped. Example: the elements "STX ab" and "cd ETX" rebuild as "STX ab,cd
                // ETX".
                for (int i = 2 + arrayNoOffset; i < paramArray.Length; i++)
                {
                    for (int j = 0; j < paramArray[i].Length; j++)
                    {
                        if (paramArray[i][j] == 03) // ETX
                        {
                            folder = folder + paramArray[i][j];
                            e = true;
                            break;
                        }
                        folder = folder + paramArray[i][j];
                    }
                    if (e == true)
                    {
                        break;
                    }
                    folder = folder + ",";
                }

                // If the elements run out without an ETX, the list is RangeOver.
                if (e == false)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 2);
                }
                else // ETXはあったので,STX/ETXを取る
                {
                    // Substring(1, Length - 2) drops the leading STX and the trailing ETX. A
                    // parameter holding only STX ETX leaves an empty name, which
                    // IsSingleFolderName rejects.
                    if (!IsSingleFolderName(folder.Substring(1, folder.Length - 2)))
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 2);
                    }
                    // Existence is checked in the folder chosen by the first parameter.
                    // TryGetItemAsync returns null only when no item of that name exists.
                    StorageFolder recordingFolder = await StorageFolder.GetFolderFromPathAsync(csv == 0 ? Constant.RecordFolder : Constant.CsvFolder);
                    if (await recordingFolder.TryGetItemAsync(folder.Substring(1, folder.Length - 2)) == null)
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 2);               // ﾌｫﾙﾀﾞ名の存在確認
                    }
                    else
                    {
                        folder = null;
                    }
                }
            }
            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }

        /// <summary>
        /// Accepts a name only if it is non-empty and not made up of dots alone, so "." and ".."
        /// fail. It must also contain none of the characters Path.GetInvalidFileNameChars lists,
        /// which include the path separators, so the name cannot reach into another directory.
        /// </summary>
        private static bool IsSingleFolderName(string name)
        {
            return !string.IsNullOrEmpty(name)
                && name.Trim('.').Length != 0
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }


    }
}
