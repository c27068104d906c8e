/*
 * Handles remote UI commands and refreshes print and copy status on screen. Most UICommand...
 * methods first run their matching ...Check method and return quietly when boolResult is false.
 * They then act on MainControl.RA3100: they set a RA3100Server request flag, call a printer or
 * MainControl method, or run a RA3100ModelIf command's DoAction on the UI thread through the
 * dispatcher. UICommandSaveUserFolder instead gates on MeasureState itself.
 * UICommandLoadSaiseiAndCsvOutputCheck validates the mode and, for SAVECSV modes, the file name
 * and data sources; UICommandLoadSaiseiAndCsvOutput runs it again before acting.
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
    public partial class MainPageViewModel
    {
        //録ファイルコピー状態表示更新
        private async Task DisplayRecFileCopyState()
        {
            // Only while a record file copy is running and footers exist does every footer get the
            // " - Copying..." suffix.
            if (MeasureState == MeasureStateEnum.RecFileCopy && FooterInfos.Count > 0)
            {
                foreach (FooterInfo footer in FooterInfos)
                {
                    footer.FooterRecFileName = footer.FooterRecFileName + " - Copying...";
                }
                // The edit-permission check is awaited only after the footer names have been
                // updated.
                await confirmRecordDataEditPermission();
            }
        }
        /// <summary>
        /// プリント状態更新
        /// </summary>
        private async Task printingState()
        {
            bool finish_gbm;
            // CommandAccess returns the printing events and, through the out parameter, whether
            // the printing operation has finished.
            var events = RA3100Server.CommandAccess(RA3100Server.eventNameKindsPrinting, MainControl.RA3100.RA3100Status.CommandStatus, out finish_gbm);
            // An event counts as an error when its status is neither empty nor "01". For example,
            // statuses {"", "01"} pass, while {"01", "03"} fail.
            bool isError = events.Any(x => x.Status != string.Empty && x.Status != "01");
            if (isError)
            {
                // Only the footer of thumbnail channel 0 is updated for printing state.
                RecordDataInfosByThumbnailCh[0].FooterInfo.PrintingVisibility = Visibility.Collapsed;
                EDSMessageBoxPopup ShowText1Popup = new EDSMessageBoxPopup();
                await ShowText1Popup.ShowText1DialogAsync("プリント中にエラーが発生しました。");
            }
            else
            {
                if (!finish_gbm)
                {
                    RecordDataInfosByThumbnailCh[0].FooterInfo.PrintingVisibility = Visibility.Visible;
                    RecordDataInfosByThumbnailCh[0].FooterInfo.PrintingEnableVisibility = Visibility.Visible;
                    // The stop popup is created once and reused on later polls.
                    if (PrintStopPopup2 == null)
                    {
                        PrintStopPopup2 = new EDSMessageBoxPopup();
                    }
                    // While the popup is already modal, only its close timer is refreshed, so
                    // repeated polls do not stack dialogs.
                    if (PrintStopPopup2.GetModalMode)
                    {
                        PrintStopPopup2.UpdateCloseTimer();
                    }
                    else
                    {
                        if (RecordDataInfosByThumbnailCh[0].PrintableState == PrintableStateEnum.OPENED)
                        {
                            // The task is discarded, so this status update does not wait for the
                            // user to close the dialog.
                            _ = PrintStopPopup2.ShowTextButtonDialogAsync("プリント処理中に更新を停止しました。\n完了を待ってから再開してください。", "OK", null, null, null, 10000);
                        }
                        else
                        {
                            PrintStopPopup2.CloseDialog();
                        }
                    }
                }
                else
                {
                    // When printing has finished, the printing indicators are hidden, the stop
                    // button is shown again, and any open popup is closed.
                    RecordDataInfosByThumbnailCh[0].FooterInfo.PrintingVisibility = Visibility.Collapsed;
                    RecordDataInfosByThumbnailCh[0].FooterInfo.PrintStopButtonEnableVisibility = Visibility.Visible;
                    RecordDataInfosByThumbnailCh[0].FooterInfo.PrintingEnableVisibility = Visibility.Collapsed;
                    PrintStopPopup2?.CloseDialog();
                }
            }
        }

        //共通プリント系入力関数
        public static async Task<int> UICommandPrintControl(string[] paramArray, MainPageViewModel viewModel)
        {
            // Every path returns 0, so the result does not signal success or failure.
            var result_value = UICommandPrintControlCheck(paramArray, viewModel);
            if (!result_value.boolResult)
            {
                return 0;
            }
            // The first parameter picks the action; values other than "0" to "5" do nothing. Case
            // "2" prints record RecordEndNumber - 1, so with RecordEndNumber 5 it prints record 4.
            // Cases "2" to "4" clear their enable flag and set ReleaseProcRequest before calling
            // the print method.
            switch (paramArray[0])
            {
                case "0":
                    viewModel.MainControl.BuiltInPrinter.PrintCancel(viewModel.MainControl.RA3100);
                    break;
                case "1":
                    viewModel.MainControl.BuiltInPrinter.PrintResume(viewModel.MainControl.RA3100);
                    break;
                case "2":
                    viewModel.PrintByPrintBtnClickEnable = false;
                    viewModel.MainControl.RA3100.RA3100Server.ReleaseProcRequest = true;
                    viewModel.MainControl.Print(viewModel.MainControl.RA3100.RA3100Status.RecordEndNumber - 1);
                    break;
                case "3":
                    viewModel.PrintByExtPrintInEnable = false;
                    viewModel.MainControl.RA3100.RA3100Server.ReleaseProcRequest = true;
                    viewModel.MainControl.PrintStart();
                    break;
                case "4":
                    viewModel.PrintStopByExtPrintInEnable = false;
                    viewModel.MainControl.RA3100.RA3100Server.ReleaseProcRequest = true;
                    viewModel.MainControl.PrintStop();
                    break;
                case "5":
                    await viewModel.MainControl.RA3100.RA3100Server.ProxyOpenScreenShotDialog(null);
                    break;
            }

            return 0;
        }

        /// <summary>
        /// ftpサーバ設定入力 AVJ未定義 rp0
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="dispatcher"></param>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public static async Task<int> UICommandFtpServerSetting(string[] paramArray, CoreDispatcher dispatcher, MainPageViewModel viewModel)
        {
            var result_value = UICommandFtpServerSettingCheck(paramArray);
            if (!result_value.boolResult)
            {
                return 0;
            }

            // Starts from the current FTP settings, so a parameter that is missing or empty keeps
            // its present value.
            Data ftpServerParam = new Data()
            {
                Active = viewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Active,
                Authentication = viewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Authentication,
            };

            if (paramArray.Length > 0)
            {
                if (!(paramArray[0] == string.Empty))
                {
                    // Enum.ToObject converts the parsed integer without checking that it is a
                    // defined member.
                    ftpServerParam.Active = (FtpServerActive)Enum.ToObject(typeof(FtpServerActive), int.Parse(paramArray[0]));
                }
            }

            if (paramArray.Length > 1)
            {
                if (!(paramArray[1] == string.Empty))
                {
                    ftpServerParam.Authentication = (FtpServerAuthentication)Enum.ToObject(typeof(FtpServerAuthentication), int.Parse(paramArray[1]));
                }
            }

            // Both fields are assigned to the live settings before Write(dispatcher) is called
            // once for the pair.
            viewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Active = ftpServerParam.Active;
            viewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Authentication = ftpServerParam.Authentication;

            viewModel.MainControl.RA3100.RA3100Server.FtpServerParam.Write(dispatcher);
            return 0;
        }

        //記録データ削除入力
        public static async Task UICommandDeleteRecordData(string[] paramArray, MainPageViewModel viewModel)
        {
            var result_value = await UICommandDeleteRecordDataCheck(paramArray, viewModel);
            if (!result_value.boolResult)
            {
                return;
            }

            // Only the request flag is set here; the deletion is left to whatever reads
            // RequestDeleteFile.
            viewModel.MainControl.RA3100.RA3100Server.RequestDeleteFile = true;
        }

        /// <summary>
        /// データ転送手動コントロール入力
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="dispatcher"></param>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public static async Task UICommandDataTransferManualControl(string[] paramArray, MainPageViewModel viewModel, CoreDispatcher dispatcher)
        {
            var result_value = UICommandDataTransferManualControlCheck(paramArray, viewModel);
            if (result_value.boolResult)
            {
                // ボタン関係のUIは全て無効にする
                await UiUpdateHelpers.UpdateUIFromMainThreadAsync(dispatcher, () =>
                {
                    // DoAction runs through the main-thread helper because it drives button state
                    // on the UI.
                    viewModel.MainControl.RA3100.RA3100ModelIf.dataTransfer_Manual_UICommand.DoAction();
                });
            }

            return;
        }

        /// <summary>
        /// ユーザーフォルダ保存 AVJ未定義 rp2
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="dispatcher"></param>
        /// <returns></returns>
        public static async Task UICommandSaveUserFolder(MainPageViewModel viewModel, CoreDispatcher dispatcher)
        {
            // In any state other than these four, the command is ignored without a reply value.
            if (viewModel.MeasureState == MeasureStateEnum.Monitor ||
                viewModel.MeasureState == MeasureStateEnum.HeaderPrinting ||
                viewModel.MeasureState == MeasureStateEnum.RecordWait ||
                viewModel.MeasureState == MeasureStateEnum.Replay
                )
            {
                // ユーザーUSB・SDフォルダへ記録データを書き込む
                await UiUpdateHelpers.UpdateUIFromMainThreadAsync(dispatcher, () =>
                {
                    viewModel.MainControl.RA3100.RA3100ModelIf.saveUserFolder_UICommand.DoAction();
                });
            }
        }

        // D22 (load replay data and CSV output): another product's sweep measurement (Sweep_X_GBM, MeasModule, RA3100ModelIf) that exists nowhere here; ComRACentral.UICommandReceive answers D22 as an unknown command.
        /// <summary>
        /// 再生波形の修成＆CSV出力を入力するための入力可否チェック関数
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="mainViewModel"></param>
        /// <returns></returns>
        public static async Task<(bool boolResult, UICommandMode commandMode, UICommandErr err, string receiveString, int errParamNum)> UICommandLoadSaiseiAndCsvOutputCheck(string[] paramArray, MainPageViewModel mainViewModel)
        {
            int paramNum = 0;

            // アッセンブリチェック
            // 次EX
            if (mainViewModel.MeasureState != MeasureStateEnum.Replay)
            {
                return (false, UICommandMode.NAK, UICommandErr.FailExe, string.Empty, 0);
            }

            // Replay
            if (mainViewModel.Sweep_X_GBM == null)
            {
                return (false, UICommandMode.NAK, UICommandErr.FailExe, string.Empty, 0);
            }
            if (mainViewModel.Sweep_X_GBM.ElementCount <= 0)
            {
                return (false, UICommandMode.NAK, UICommandErr.FailExe, string.Empty, 0);
            }

            // LOAD is used when the mode parameter is missing or empty.
            string mode = "LOAD";

            // 1
            paramNum = 0;
            if (paramArray.Length > paramNum)
            { // Mode
                if (!(paramArray[paramNum] == string.Empty))
                {
                    mode = paramArray[paramNum];

                    string[] modeArray = new string[] { "LOAD", "LOADRULER", "LOADBOTH", "LOADALL", "SAVECSV", "SAVECSVRULER", "SAVECSVBOTH", "SAVECSVALL", "OPENREPLAY", "STOPREPLAY" };

                    // Matching is exact and case-sensitive, so "load" is rejected with RangeOver
                    // and errParamNum 0.
                    bool notFindFlag = true;
                    foreach (var check_mode in modeArray)
                    {
                        if (mode == check_mode)
                        {
                            notFindFlag = false;
                            break;
                        }
                    }

                    if (notFindFlag)
                    {
                        return (false, default(UICommandMode), UICommandErr.RangeOver, string.Empty, paramNum);
                    }
                }
            }

            FileInfo fileInfoCsv = null;
            // Only SAVECSV, SAVECSVRULER, SAVECSVBOTH and SAVECSVALL go on to check the file name
            // and data sources.
            if (mode.StartsWith("SAVECSV"))
            {
                // paramErr is 2 for every failure in this block, even though the file name is
                // parameter 1.
                int paramErr = paramNum = 2;
                // 変数初期化
                int constructorNumNext = RA3100Server.CONSTRUCTOR_NUM_ERR;
                int constructorNumNow = RA3100Server.CONSTRUCTOR_NUM_ERR;
                int eventCount = RA3100Server.EVENTCOUNT_ERR;
                long sizeData = RA3100Server.SIZEDATA_ERR;
                int sampledataFirstPosition = RA3100Server.SAMPLEDATA_FIRST_POSITION_ERR;

                // 2
                paramNum = 1;
                if (paramArray.Length > paramNum)
                { // FileName
                    if (!(paramArray[paramNum] == string.Empty))
                    {
                        // 拡張子判定
                        string extension = Path.GetExtension(paramArray[paramNum]);
                        // The name is accepted when its extension ends with ".csv" in any case, or
                        // when it starts with "~". So "data.CSV" and "~tmp" pass, while "data.txt"
                        // sets -3.
                        if (!(!extension.ToLower().EndsWith(".csv") && paramArray[paramNum].Substring(0, 1) != "~"))
                        {
                            fileInfoCsv = new FileInfo(paramArray[paramNum]);
                        }
                        else
                        {
                            constructorNumNext = -3; // 出力元ファイルパス確認エラー
                        }
                    }
                    else
                    {
                        constructorNumNext = -1; // 出力元指定パラメータ確認エラー
                    }
                }
                else
                {
                    constructorNumNext = -1;
                }

                MeasModule MEAS_SOURCE = new MeasModule();
                if (!mainViewModel.Sweep_X_MEAS.Read(mainViewModel.Sweep_X_GBM.X, mainViewModel.Sweep_X_GBM.XScale, mainViewModel.Sweep_X_GBM.XOffset, ref constructorNumNext))
                {
                    // The default tuple has boolResult false, default mode and error, a null
                    // receiveString and errParamNum 0.
                    return default((bool boolResult, UICommandMode commandMode, UICommandErr err, string receiveString, int errParamNum));
                }
                if (!MEAS_SOURCE.Read(mainViewModel.Y_GBM.X, mainViewModel.Y_GBM.XScale, mainViewModel.Y_GBM.XOffset, ref constructorNumNext))
                {
                    return default((bool boolResult, UICommandMode commandMode, UICommandErr err, string receiveString, int errParamNum));
                }

                if (fileInfoCsv != null)
                {
                    if (await RA3100Server.CheckForDirectroyExist(fileInfoCsv))
                    {
                        return default((bool boolResult, UICommandMode commandMode, UICommandErr err, string receiveString, int errParamNum));
                    }
                    else
                    {
                        constructorNumNow = -2; // 出力先ファイルパスフォルダ確認エラー
                    }
                }
                else
                {
                    constructorNumNow = -1;
                }
                // Any code set to -1, -2 or -3 above makes the command fail, reporting parameter
                // 2.
                if (constructorNumNext != RA3100Server.CONSTRUCTOR_NUM_ERR || constructorNumNow != RA3100Server.CONSTRUCTOR_NUM_ERR)
                {
                    return (false, default(UICommandMode), UICommandErr.FailExe, string.Empty, paramErr);
                }
            }

            return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
        }

        /// <summary>
        /// 再生波形の修成＆CSV出力、再生表示画面起動を入力 AVJ未定義 rp3
        /// </summary>
        /// <param name="paramArray"></param>
        /// <param name="mainViewModel"></param>
        /// <param name="dispatcher"></param>
        /// <returns></returns>
        public static async Task<(bool boolResult, UICommandMode commandMode, UICommandErr err, string receiveString, int errParamNum)> UICommandLoadSaiseiAndCsvOutput(string[] paramArray, MainPageViewModel mainViewModel, CoreDispatcher dispatcher)
        {
            // The check runs first, and a failure tuple is returned unchanged, so the caller sees
            // its error and parameter number.
            var result_value = await UICommandLoadSaiseiAndCsvOutputCheck(paramArray, mainViewModel);
            if (!result_value.boolResult)
            {
                return result_value;
            }

            // ボタン関係のUIは全て無効にする
            await dispatcher.RunTaskAsync(() =>
            {
                // 再生＊Tiffイメージファイルの生成
                // とCSV
                mainViewModel.MainControl.RA3100.RA3100ModelIf.FunctionSaiseiAndCsvOutputSub_UICommand.DoAction();
            });

            return (true, UICommandMode.ACK, UICommandErr.None, string.Empty, 0);
        }
    }
}
