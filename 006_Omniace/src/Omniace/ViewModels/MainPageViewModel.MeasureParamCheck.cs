/*
 * Handles a remote measure command in two steps over the same positional string parameters.
 * RACentralMeasureParamCheckAsync validates each position and reports the first bad one.
 * RACentralMeasureAsync applies them: type 0 opens a recorded folder for playback, and type 1
 * configures and runs a CSV output through the output dialog. Both refuse the command as Busy
 * while measurement is not idle or recording is prohibited. Each returns an ack flag, a mode, an
 * error kind, an unused-empty message and a parameter number. Missing trailing parameters end the
 * work early with an ACK.
 */
using Microsoft.Graphics.Canvas.UI;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.UserControls;
using Prism.Commands;
using Prism.Windows.Mvvm;
using System;
using System.Threading.Tasks;
using Windows.ApplicationModel.Core;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.Input.Inking;
using Windows.UI.Popups;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml.Input;
using static Omniace.Models.CsvOutput;
using static Omniace.Models.Utility;
using System.Runtime.InteropServices;
using RA3100FileConverterWPF;
using UICommandMode = Omniace.Models.ComRACentral.UICommandMode;
using UICommandErr = Omniace.Models.ComRACentral.UICommandErr;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Checks parameters in order and stops at the first failure, returning NAK with the
        /// failing position as errParamNo; ParamDefect means absent or empty where required,
        /// RangeOver means unparsable, out of range or not found. Position 0 is type, 1 a record
        /// folder name, 2 record type, 3 output range, 4 and 5 start and end, 6 trigger point
        /// value, 7 thinning value, 8 output file name.
        /// </summary>
        private async Task<(bool ack, UICommandMode mode, UICommandErr err, string msg, int errParamNo)> RACentralMeasureParamCheckAsync(params string[] paramArray)
        {
            int type;
            // Stays -1 when position 3 is absent or empty, so the range-dependent rules below
            // apply only when a range was actually given.
            int outputRange = -1;
            if (MeasureState != MeasureStateEnum.Idle || MainControl.ComRACentral.GetUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive) == 1)
                return (false, UICommandMode.NAK, UICommandErr.Busy, "", -1);

            int arrayNo = 0;
            if (paramArray.Length <= arrayNo)
                return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", arrayNo);
            if (paramArray[arrayNo] == string.Empty)
                return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", arrayNo);
            // Type must be 0 or 1; anything else, including text that does not parse, is RangeOver
            // at position 0.
            if (!int.TryParse(paramArray[arrayNo], out type) || type < 0 || type > 1)
                return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", arrayNo);

            if (type == 0)
            {
                arrayNo = 1;
                if (paramArray.Length <= arrayNo)
                    return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", 0);
                // An empty folder name is allowed; a non-empty one must name an existing item
                // directly inside the record folder.
                if (paramArray[arrayNo] != string.Empty)
                    if (await (await StorageFolder.GetFolderFromPathAsync(Constant.RecordFolder)).TryGetItemAsync(paramArray[arrayNo]) == null)
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", arrayNo);
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }

            int intValue;
            long longValue;
            // Type 1 never looks at position 1 and continues at position 2.
            arrayNo = 2;
            if (paramArray.Length <= arrayNo)
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            if (paramArray[arrayNo] != string.Empty)
            {
                // Record type accepts 0, 1 or 2, the three cases handled by the switch in
                // RACentralMeasureAsync.
                if (!int.TryParse(paramArray[arrayNo], out intValue) || intValue < 0 || intValue > 2)
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", arrayNo);
            }

            if (paramArray.Length <= ++arrayNo)
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            if (paramArray[arrayNo] != string.Empty)
            {
                if (!int.TryParse(paramArray[arrayNo], out intValue) || intValue < 0 || intValue > 1)
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", arrayNo);
                outputRange = intValue;
                // A range of 0 needs positions 4 and 5 present, and 1 needs position 6; e.g.
                // ["1","","1","0","100"] has length 5, passes the first test and fails the second,
                // giving ParamDefect at 5.
                if (outputRange == 0 && paramArray.Length <= 4)
                    return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", 4);
                if (outputRange == 0 && paramArray.Length <= 5)
                    return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", 5);
                if (outputRange == 1 && paramArray.Length <= 6)
                    return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", 6);
            }

            if (paramArray.Length <= ++arrayNo)
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            if (paramArray[arrayNo] != string.Empty)
            {
                // Start must parse as a long of at least 1; it may be empty unless the range is 0.
                if (!long.TryParse(paramArray[arrayNo], out longValue) || longValue < 1)
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", arrayNo);
            }
            else if (outputRange == 0)
                return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", arrayNo);

            if (paramArray.Length <= ++arrayNo)
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            if (paramArray[arrayNo] != string.Empty)
            {
                // End follows the same rule as start; no ordering between start and end is
                // checked.
                if (!long.TryParse(paramArray[arrayNo], out longValue) || longValue < 1)
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", arrayNo);
            }
            else if (outputRange == 0)
                return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", arrayNo);

            if (paramArray.Length <= ++arrayNo)
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            if (paramArray[arrayNo] != string.Empty)
            {
                // Trigger point value must be 1 to 100 and is required when the range is 1.
                if (!int.TryParse(paramArray[arrayNo], out intValue) || intValue < 1 || intValue > 100)
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", arrayNo);
            }
            else if (outputRange == 1)
                return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", arrayNo);

            if (paramArray.Length <= ++arrayNo)
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            if (paramArray[arrayNo] != string.Empty)
            {
                // Thinning value must be 1 to 1000 and may be empty for either range.
                if (!int.TryParse(paramArray[arrayNo], out intValue) || intValue < 1 || intValue > 1000)
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", arrayNo);
            }

            if (paramArray.Length <= ++arrayNo)
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            if (paramArray[arrayNo] != string.Empty)
            {
                // Only the validity flag of IsValidFileName is used, with empty strings for its
                // other two arguments.
                var (valid, _) = await IsValidFileName(paramArray[arrayNo], string.Empty, string.Empty);
                if (!valid)
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", arrayNo);
            }
            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }

        /// <summary>
        /// Applies a command at the positions described for RACentralMeasureParamCheckAsync. Values
        /// are parsed with TryParse and not range-checked here, so an unparsable value becomes 0.
        /// Negative errParamNo values from -3 to -7 tag failures that are not tied to one
        /// parameter.
        /// </summary>
        private async Task<(bool ack, UICommandMode mode, UICommandErr err, string msg, int errParamNo)> RACentralMeasureAsync(params string[] paramArray)
        {
            if (MeasureState != MeasureStateEnum.Idle || MainControl.ComRACentral.GetUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive) == 1)
                return (false, UICommandMode.NAK, UICommandErr.Busy, "", -1);     //Z01=1(レコーダー操作禁止)は、mainViewModel.MeasureStae=Standbyではない時に起こる

            int arrayNo;
            // Position 0 is read without a length check, and any type other than 0 takes the CSV
            // output branch.
            int.TryParse(paramArray[arrayNo = 0], out var type);
            if (type == 0)
            {
                // Type 0 switches the UI from measuring to playback before any folder is chosen.
                MeasureBtnChecked = false;
                SaiseiBtnChecked = true;
                string folder;
                if (paramArray.Length > (arrayNo = 1) && paramArray[arrayNo] != string.Empty)
                    if (await (await StorageFolder.GetFolderFromPathAsync(Constant.RecordFolder)).TryGetItemAsync(folder = paramArray[arrayNo]) == null)
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", arrayNo);
                    else
                    {
                        // An existing selection is cleared first so the new folder is selected
                        // from an empty state.
                        if (RecDataSelectedFolderName != string.Empty)
                            await SetRecDataSelectedFolderName(string.Empty, false);
                        await SetRecDataSelectedFolderName(folder, false);
                        PauseChecked = true;
                    }
                // Fails with -4 when no folder ended up selected, either from this command or
                // earlier. Otherwise it polls until the playback control reports Loaded.
                if (this.RecDataSelectedFolderName == string.Empty)
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", -4);
                else
                {
                    while (!MainControl.RA3100ForSaisei.Loaded) ;
                }
            }
            else ////////////////////////////////////////////////////////////////////////////////////////////////////
            {
                // CSV output needs a selected record folder and room for another CSV entry,
                // checked before any setting is changed.
                if (CsvFileManage.CsvCount >= Constant.MaxCsvDataCount)   //「CSV出力用のSSD空き容量」が不足
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", -3);
                if (RecDataSelectedFolderName == string.Empty)
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", -4);
                bool error = false;
                arrayNo = 2;
                if (paramArray.Length > arrayNo && paramArray[arrayNo] != string.Empty)
                {
                    int.TryParse(paramArray[arrayNo], out var intValue);
                    // A record type is applied only if its button is enabled. A disabled one gives
                    // -5, and a value outside 0 to 2 changes nothing.
                    switch (intValue)
                    {
                        case 0:
                            if (PrinterBtnIsEnabled)
                            {
                                SelectedRecordType = RecordType.Printer;
                                PrinterBtnChecked = true;
                            }
                            else error = true;
                            break;
                        case 1:
                            if (SsdBtnIsEnabled)
                            {
                                SelectedRecordType = RecordType.SSD;
                                SsdBtnChecked = true;
                            }
                            else error = true;
                            break;
                        case 2:
                            if (MemoryBtnIsEnabled)
                            {
                                SelectedRecordType = RecordType.Memory;
                                MemoryBtnChecked = true;
                            }
                            else error = true;
                            break;
                    }
                    if (error)
                        return (false, UICommandMode.NAK, UICommandErr.FailExe, "", -5);
                }
                // Stays -1 when no range is given, and then the range already set on CsvOutput is
                // kept.
                int outputRange = -1;
                if (paramArray.Length > ++arrayNo && paramArray[arrayNo] != string.Empty)
                {
                    int.TryParse(paramArray[arrayNo], out outputRange);
                    if (outputRange == 0)
                        CsvOutput.OutputRange = OutputRangeEnum.BetweenCursors;
                    if (outputRange == 1)
                    {
                        CsvOutput.OutputRange = OutputRangeEnum.TriggerPointCriteria;
                        if (SelectedRecordType != RecordType.Memory)  //259 The output range in requested command is wrong
                            return (false, UICommandMode.NAK, UICommandErr.FailExe, "", -6);
                    }
                }
                // The kept range is checked too: trigger point output is allowed only with Memory
                // recording, whether the range came from this command or was already set.
                if (outputRange == -1 && (SelectedRecordType != RecordType.Memory && CsvOutput.OutputRange == OutputRangeEnum.TriggerPointCriteria))
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", -6);
                // Start and end default to 0 when absent, empty or unparsable.
                long start = 0, end = 0;
                if (paramArray.Length > ++arrayNo && paramArray[arrayNo] != string.Empty)
                    long.TryParse(paramArray[arrayNo], out start);
                if (paramArray.Length > ++arrayNo && paramArray[arrayNo] != string.Empty)
                    long.TryParse(paramArray[arrayNo], out end);
                if (paramArray.Length > ++arrayNo && paramArray[arrayNo] != string.Empty)
                {
                    int.TryParse(paramArray[arrayNo], out var intValue);
                    CsvOutput.TriggerPointCriteriaValue = intValue;
                }
                if (paramArray.Length > ++arrayNo && paramArray[arrayNo] != string.Empty)
                {
                    int.TryParse(paramArray[arrayNo], out var intValue);
                    CsvOutput.ThinningValue = intValue;
                }
                // A missing or empty name position turns on automatic naming, and only a non-empty
                // value sets a manual folder name.
                if (paramArray.Length <= ++arrayNo)
                    CsvOutput.AutoNaming = true;
                else if (paramArray[arrayNo] != string.Empty)
                {
                    CsvOutput.AutoNaming = false;
                    CsvOutput.ManualFolderName = paramArray[arrayNo];
                }
                else CsvOutput.AutoNaming = true;
                // The capacity check is told the range is between cursors only when position 3 was
                // 0, so a kept BetweenCursors range passes false here.
                if (!CsvOutput.Check_RemainingCapacitySSDForCommand(outputRange == 0, start, end))
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", -7);    //投げたCSVデータがCSV出力用SSDの残容量を超える
                using (var cancellationTokenSource = new System.Threading.CancellationTokenSource())
                {
                    CsvOutput.AllMemoryBlocks = true; //リモートコマンド直列実行のため、出力時間が経過すると正常に出力できなくなるのを防ぐ為上限をオフにしています、のでここでも
                    var cancellationToken = cancellationTokenSource.Token;
                    // The progress view is created with a whole-progress maximum of 2 and handed
                    // to the dialog with the token source.
                    var pbView = new ProgressBarValView()
                    {
                        ProBarWholeMaximum = 2,
                    };
                    var dlg = new UctlCsvOutputDialog(this, pbView, cancellationTokenSource, Models.CsvOutput.FunctionEnum.CsvOutput);
                    // The sequence is reset to Wait before the dialog starts. Awaiting the dialog
                    // keeps this method, and the disposal of the token source, until the output
                    // finishes or is cancelled.
                    CsvOutput.Set_Sequence(SequenceEnum.Wait);
                    await dlg.ShowDialogAsyncForCommand(outputRange == 0, start, end);
                }
            }
            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }
    }
}
