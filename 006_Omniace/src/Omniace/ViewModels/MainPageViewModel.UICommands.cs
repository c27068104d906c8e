/*
 * Reacts to measurement-state changes by refreshing the main page's display properties, and checks
 * and applies the parameters of remote UI commands. The state handlers update folder and record
 * info, frame colours and removable-media text, then refresh buttons and bindings. The static
 * command methods read a string parameter array by fixed index. They answer with a tuple of ACK or
 * NAK, an error kind, a reply string and the index of the failing parameter, or a negative code
 * when no single parameter is at fault. Executing methods either await their matching check or
 * repeat its parsing before they act.
 */
using Omniace.Models;
using Prism.Windows.Mvvm;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Windows.Devices.Enumeration;
using Windows.Storage;
using Windows.Storage.AccessCache;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Notifications;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using UICommandMode = Omniace.Models.ComRACentral.UICommandMode;
using UICommandErr = Omniace.Models.ComRACentral.UICommandErr;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        //-----Variable-----
        //記録色(RGB)
        public static Color RecordBackgroundColor = Color.FromArgb(255, 150, 0, 0);
        //再生色(RGB)
        public static Color ReplayBackgroundColor = Color.FromArgb(255, 0, 64, 0);
        //ファイルコピー用ロック
        private static Models.AsyncLock SaveFileLock = new Models.AsyncLock();
        //レコード前処理用ロック
        private static Models.AsyncLock recordPreProcLock = new Models.AsyncLock();
        //-----Variable-----


        /// <summary>
        /// フォルダ変更中に計測状態が変わる時があるのでプロパティに切り出す
        /// </summary>
        private void setFolderchanged()
        {
            // States not listed in the switch skip straight to the shared refresh steps after it.
            switch (MeasureState)
            {
                case MeasureStateEnum.Monitor:
                    // In Monitor the pause toggle is cleared and the folder is marked as changed,
                    // so the record data infos are rebuilt with false.
                    MonitorPauseChecked = false;
                    folderchanged = true;
                    UpdateRecordDataInfos(false);
                    break;
                case MeasureStateEnum.HeaderPrinting:
                case MeasureStateEnum.RecordWait:
                    // Runs only when entering from outside the Monitor, HeaderPrinting and
                    // RecordWait group. For example, Saving to RecordWait enters this branch,
                    // while Monitor to RecordWait or HeaderPrinting to RecordWait does not.
                    if (preMeasureState != MeasureStateEnum.Monitor && preMeasureState != MeasureStateEnum.HeaderPrinting && preMeasureState != MeasureStateEnum.RecordWait)
                    {
                        MonitorPauseChecked = false;
                        // The folder is marked changed only when at least one record exists
                        // (RecordEndNumber above zero); otherwise only the pause toggle is
                        // cleared.
                        if (MainControl.RA3100.RA3100Status.RecordEndNumber > 0)
                        {
                            folderchanged = true;
                            UpdateRecordDataInfos(false);
                        }
                    }
                    break;
                case MeasureStateEnum.Saving:
                case MeasureStateEnum.FooterPrinting:
                    // While saving or printing the footer, the SSD thumbnail sampling counter is
                    // reset to zero.
                    ThumbnailSSDCurrentSamplingCountMonitor = 0;
                    break;
            }
            // These steps run for every state. The display state is updated first, then XyBase and
            // FFT receive the same MeasureState so their views follow it, and then the record,
            // footer and Fs displays are refreshed.
            UpdateGUIDisplayState();
            XyBase.MeasureState = MeasureState;
            FFT.MeasureState = MeasureState;
            UpdateRecordDataInfo();
            UpdateFooterRecordInfo();
            UpdateUIFsParameter();
        }

        //GUI表示状態更新
        private void updateGUIDisplay()
        {
            // Each button and display update reads the current GUI state, so this method is
            // expected to run after that state has changed.
            UpdateStateFrameColor();
            UpdateReplayBackgroundColorBrush();
            UpdateSettingBtnEnabled();
            UpdateSaiseiBtnEnabled();
            UpdatePauseBtnEnabled();
            NormalPPBtnEnableControl();
            UpdateXyFftBtnIsEnabled();
            UpdateFooterWaveButtonEnabled();
            UpdateDivsecPresetVisibility();
            // The six preset texts are raised by name so bindings re-read them. The strings must
            // match the property names exactly or the view will not refresh.
            RaisePropertyChanged("DivsecPresetText1");
            RaisePropertyChanged("DivsecPresetText2");
            RaisePropertyChanged("DivsecPresetText3");
            RaisePropertyChanged("DivsecPresetText4");
            RaisePropertyChanged("DivsecPresetText5");
            RaisePropertyChanged("DivsecPresetText6");
            DivSecPresetBtnControl();
            UpdateThumbnailChBtnIsEnable();
            UpdateNoReplayDisableBtn();
            UpdateSheetChangeBtnIsEnable();
            UpdateFooterRecordInfo();
            RaisePropertyChanged("TextPrintingEnabled");
        }

        //XY・FFTボタン有効状態更新
        private void refreshXyFftBtnIsEnabled()
        {
            // Delegates to UpdateXyFftBtnIsEnabled.
            UpdateXyFftBtnIsEnabled();
        }

        //状態枠色更新
        private void updateStateFrame()
        {
            // A GUI state not listed here leaves both the frame brush and its visibility as they
            // were.
            switch (GUIDisplayState)
            {
                case GUIDisplayStateEnum.Monitor:
                    // The brush is not changed in Monitor; the frame is only hidden.
                    StateFrameVisibile = Visibility.Collapsed;
                    break;
                case GUIDisplayStateEnum.Record:
                    // Record shows an opaque pure red frame (255,0,0).
                    StateFrameBrush = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                    StateFrameVisibile = Visibility.Visible;
                    break;
                case GUIDisplayStateEnum.Replay:
                    // Replay shows an opaque pure green frame (0,255,0).
                    StateFrameBrush = new SolidColorBrush(Color.FromArgb(255, 0, 255, 0));
                    StateFrameVisibile = Visibility.Visible;
                    break;
            }
        }

        //リムーバブルメディア枠表示設定
        private void updateRemovableMediaVisibility()
        {
            // The indicator is hidden and its text cleared when neither count is above zero;
            // negative counts are treated as no media.
            if (PortableStorageManager.USBStorageCount <= 0 && PortableStorageManager.SDStorageCount <= 0)
            {
                RemovableMediaVisibility = Visibility.Collapsed;
                RemovableMediaText = string.Empty;
                return;
            }
            RemovableMediaVisibility = Visibility.Visible;
            // SD is listed first; with both kinds present the text becomes "SD / USB".
            if (PortableStorageManager.SDStorageCount > 0)
            {
                if (PortableStorageManager.USBStorageCount > 0)
                {
                    RemovableMediaText = "SD / USB";
                    return;
                }
                RemovableMediaText = "SD";
                return;
            }
            // Reached only when the SD count is not above zero, so the first check guarantees the
            // USB count is above zero here.
            if (PortableStorageManager.USBStorageCount > 0)
            {
                RemovableMediaText = "USB";
            }
        }

        //実際値テキストパラメータ更新
        private void updateRealValuesParameterValue()
        {
            // Delegates to UpdateParameterFromGBM.
            UpdateParameterFromGBM();
        }



        //共通プリント系入力可否チェック関数
        public static (bool boolResult, UICommandMode commandMode, UICommandErr err, string receiveString, int errParamNum) UICommandPrintControlCheck(string[] paramArray, MainPageViewModel viewModel)
        {
            // Only index 0 is examined. The array length is not tested, so the caller must pass at
            // least one element.
            int paramNum = 0;
            int defaultParamNum = 0;

            // 1
            paramNum = defaultParamNum;
            if (!(paramArray[paramNum] == string.Empty))
            {
                switch (paramArray[paramNum])
                {
                    // Modes "0" and "1" first check the built-in printer for an error and answer
                    // FailExe with code -3 before looking at their own enable flag. Modes "2" and
                    // "3" check only their enable flag.
                    case "0":
                        if (RAPrinter.CheckError(viewModel.MainControl.BuiltInPrinter.ResPrinter))
                        {
                            return (false, UICommandMode.NAK, UICommandErr.FailExe, string.Empty, -3);
                        }
                        // A disabled operation is reported as Busy with index 0, not as an invalid
                        // parameter.
                        if (viewModel.PrintStopByExtPrintInEnable == false)
                        {
                            return (false, UICommandMode.NAK, UICommandErr.Busy, string.Empty, 0);
                        }
                        break;
                    case "1":
                        if (RAPrinter.CheckError(viewModel.MainControl.BuiltInPrinter.ResPrinter))
                        {
                            return (false, UICommandMode.NAK, UICommandErr.FailExe, string.Empty, -3);
                        }
                        if (viewModel.PrintByExtPrintInEnable == false)
                        {
                            return (false, UICommandMode.NAK, UICommandErr.Busy, string.Empty, 0);
                        }
                        break;
                    case "2":
                        if (viewModel.PrintByPrintBtnClickEnable == false)
                        {
                            return (false, UICommandMode.NAK, UICommandErr.Busy, string.Empty, 0);
                        }
                        break;
                    case "3":
                        if (viewModel.OpenScreenShotDialogEnable == false)
                        {
                            return (false, UICommandMode.NAK, UICommandErr.Busy, string.Empty, 0);
                        }
                        break;
                    // Any other non-empty value, for example "4", is RangeOver at index 0.
                    default:
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, paramNum);
                }
            }
            else
            {
                // An empty first parameter is ParamDefect at index 0.
                return (false, UICommandMode.NAK, UICommandErr.ParamDefect, string.Empty, paramNum);
            }

            // Success returns ACK with an empty reply and index 0.
            return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
        }

        //ftpサーバ設定入力可否チェック関数
        public static (bool boolResult, UICommandMode commandMode, UICommandErr err, string receiveString, int errParamNum) UICommandFtpServerSettingCheck(string[] paramArray)
        {
            int paramNum = 0;
            int defaultParamNum = 0;

            //ftp server active
            {
                // Both parameters are optional: a missing or empty entry is skipped, so an empty
                // array passes.
                paramNum = defaultParamNum;
                if ((paramArray.Length > paramNum))
                {
                    if (paramArray[paramNum] != string.Empty)
                    {
                        int intParam;
                        // Only the integers 0 and 1 pass. Inputs such as "2", "-1" or "a" give
                        // RangeOver at index 0.
                        if (!int.TryParse(paramArray[paramNum], out intParam) || 0 > intParam || intParam > 1)
                        {
                            return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, paramNum);
                        }
                    }
                }
            }

            //ftp server authentication
            {
                // The authentication flag at index 1 follows the same 0-or-1 rule.
                paramNum = defaultParamNum + 1;
                if ((paramArray.Length > paramNum))
                {
                    if (paramArray[paramNum] != string.Empty)
                    {
                        int intParam;
                        if (!int.TryParse(paramArray[paramNum], out intParam) || 0 > intParam || intParam > 1)
                        {
                            return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, paramNum);
                        }
                    }
                }
            }

            // Passing the check does not apply any setting; it only answers ACK.
            return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
        }

        //共通ftpサーバ設定取得関数
        public static (UICommandMode commandMode, UICommandErr err, string receiveString, int errParamNum) UICommandGetFtpServerSetting(string[] paramArray, MainPageViewModel viewModel)
        {
            string receiveString = string.Empty;
            try
            {
                // Both FTP server values are converted to integers and joined with a comma. For
                // example, 1 and 0 give the reply "1,0".
                var ftpServerActive = Convert.ToInt32(viewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Active);
                var ftpServerAuthentication = Convert.ToInt32(viewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Authentication);

                receiveString = ftpServerActive + "," + ftpServerAuthentication;

                // paramArray is not read; index -1 is returned whether the call succeeds or fails.
                return (UICommandMode.ACK, UICommandErr.None, receiveString, -1);
            }
            catch
            {
                // Any exception answers FailExe. The reply is still empty because it is assigned
                // only after both conversions succeed.
                return (UICommandMode.NAK, UICommandErr.FailExe, receiveString, -1);
            }
        }

        //記録データ削除入力可否チェック関数
        public static async Task<(bool boolResult, UICommandMode commandMode, UICommandErr err, string receiveString, int errParamNum)> UICommandDeleteRecordDataCheck(string[] paramArray, MainPageViewModel viewModel)
        {
            // Always ACK; the method has no await, so the returned task is already completed.
            return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
        }

        //削除系入力可否チェック関数 AVJ未定義
        public static async Task<(bool boolResult, UICommandMode commandMode, UICommandErr err, string receiveString, int errParamNum)> UICommandDeleteDataCheck(string[] paramArray, MainPageViewModel viewModel)
        {
            // Always ACK without reading paramArray or viewModel.
            return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
        }

        //削除系入力 AVJ未定義
        public static async Task UICommandDeleteData(string[] paramArray, MainPageViewModel viewModel)
        {
            // With the check as shown, the request flag is always set.
            var result_value = await UICommandDeleteDataCheck(paramArray, viewModel);
            if (!result_value.boolResult)
            {
                return;
            }

            // Only raises the delete request flag on the server object; no file is deleted in this
            // method.
            viewModel.MainControl.RA3100.RA3100Server.RequestDeleteFile = true;
        }

        /// <summary>
        /// データ転送手動コントロール入力可否チェック関数
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public static (bool boolResult, UICommandMode commandMode, UICommandErr err, string receiveString, int errParamNum) UICommandDataTransferManualControlCheck(string[] paramArray, MainPageViewModel viewModel)
        {
            // 記録
            if (viewModel.GUIDisplayState == GUIDisplayStateEnum.Replay || viewModel.GUIDisplayState == GUIDisplayStateEnum.Saisei)
            {
                // Replay and Saisei reject the command before any parameter is parsed, with code
                // -3 instead of a parameter index.
                return (false, UICommandMode.NAK, UICommandErr.FailExe, string.Empty, -3);
            }

            int paramNum = 0;
            // A missing or empty first parameter is ParamDefect at index 0.
            if (!(paramArray.Length > paramNum) || paramArray[paramNum] == string.Empty)
            {
                // パラメータ異常
                return (false, UICommandMode.NAK, UICommandErr.ParamDefect, string.Empty, paramNum);
            }

            if (paramArray[paramNum] != string.Empty)
            {
                int intParam;
                // Only the values 0 or 1 are accepted.
                if (!int.TryParse(paramArray[paramNum], out intParam) || 0 > intParam || intParam > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, paramNum);
                }
                // Even a valid value fails unless data transfer is active and in manual mode. This
                // FailExe reports index 0, unlike the -3 used above.
                if (!viewModel.DataTransferActive || viewModel.DataTransferMode != DataTransferModeEnum.Manual)
                {
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, string.Empty, paramNum);
                }
            }

            // Success returns ACK with an empty reply and index 0.
            return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
        }

        /// <summary>
        /// DMAフォーマット変更入力可否チェック関数 AVJ未定義
        /// </summary>
        /// <param name="paramArray"></param>
        /// <returns></returns>
        public static (bool boolResult, UICommandMode commandMode, UICommandErr err, string receiveString, int errParamNum) UICommandChangedDataFormatCheck(string[] paramArray)
        {
            // At least three elements are needed because indices 0 to 2 are read below; fewer
            // answers ParamNumOver with -1.
            if (paramArray.Length < 1 + 2) // Command+Param3num
            {
                return (false, UICommandMode.NAK, UICommandErr.ParamNumOver, string.Empty, -1);
            }

            int paramNum = 0;

            // 波形データ
            if (paramArray[paramNum] != string.Empty)
            {
                int intParam;
                // Each of the three flags may be empty, and an empty flag is skipped; a non-empty
                // flag must be 0 or 1.
                if (!int.TryParse(paramArray[paramNum], out intParam) || 0 > intParam || intParam > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, paramNum);
                }
            }

            // トリガ発出位置～終了まで間引き
            paramNum = 1;
            if (paramArray[paramNum] != string.Empty)
            {
                int intParam;
                // The index 1 flag follows the same rule, and a failure reports index 1.
                if (!int.TryParse(paramArray[paramNum], out intParam) || 0 > intParam || intParam > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, paramNum);
                }
            }

            // プリンタ
            paramNum = 2;
            if (paramArray[paramNum] != string.Empty)
            {
                int intParam;
                // The index 2 flag follows the same rule, and a failure reports index 2.
                if (!int.TryParse(paramArray[paramNum], out intParam) || 0 > intParam || intParam > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, string.Empty, paramNum);
                }
            }

            // A successful check changes nothing; UICommandChangedDataFormat applies the values.
            return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
        }

        /// <summary>
        /// DMAフォーマット変更入力 AVJ未定義
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public static DMADataFormatChangedStatus UICommandChangedDataFormat(string[] paramArray, MainPageViewModel viewModel)
        {
            // All three flags start false, so an empty parameter leaves its flag false rather than
            // keeping any earlier setting.
            DMADataFormatChangedStatus dataFormatStatus = new DMADataFormatChangedStatus()
            {
                Memory = false,
                SSD = false,
                Printer = false
            };

            // Mirrors the length check, but a short array returns all false instead of an error.
            if (paramArray.Length < 1 + 2) // Command+Param3num
            {
                return dataFormatStatus;
            }

            int paramNum = 0;

            // 波形データ
            if (paramArray[paramNum] != string.Empty)
            {
                int intParam;
                if (!int.TryParse(paramArray[paramNum], out intParam) || 0 > intParam || intParam > 1)
                {
                    // Any invalid flag resets all three, discarding flags already parsed. For
                    // example, ["1","x","1"] returns all false.
                    dataFormatStatus.Memory = false;
                    dataFormatStatus.SSD = false;
                    dataFormatStatus.Printer = false;
                    return dataFormatStatus;
                }
                // Memory is true only for "1", taken from index 0.
                dataFormatStatus.Memory = intParam == 1;
            }

            // トリガ発出位置～終了まで間引き
            paramNum = 1;
            if (paramArray[paramNum] != string.Empty)
            {
                int intParam;
                if (!int.TryParse(paramArray[paramNum], out intParam) || 0 > intParam || intParam > 1)
                {
                    dataFormatStatus.Memory = false;
                    dataFormatStatus.SSD = false;
                    dataFormatStatus.Printer = false;
                    return dataFormatStatus;
                }
                // SSD comes from index 1.
                dataFormatStatus.SSD = intParam == 1;
            }

            // プリンタ
            paramNum = 2;
            if (paramArray[paramNum] != string.Empty)
            {
                int intParam;
                if (!int.TryParse(paramArray[paramNum], out intParam) || 0 > intParam || intParam > 1)
                {
                    dataFormatStatus.Memory = false;
                    dataFormatStatus.SSD = false;
                    dataFormatStatus.Printer = false;
                    return dataFormatStatus;
                }
                // Printer comes from index 2.
                dataFormatStatus.Printer = intParam == 1;
            }

            // For example, ["1","","0"] gives Memory true, SSD false and Printer false.
            return dataFormatStatus;
        }


    }
}
