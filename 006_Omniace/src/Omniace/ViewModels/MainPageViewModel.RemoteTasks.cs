/*
 * Handles startup and remote commands for the main page: asking whether to reload print settings,
 * opening the print preview, watching briefly for auto-delete at startup, and running UIF commands
 * whose parameters arrive as a string array. The UIF handlers read positional parameters and stop
 * without any visible error on the first invalid field. Parameters handled before that point keep
 * their effect. The thumbnail, message and YT graph handlers make their changes inside a
 * dispatcher callback. The control-mode handler keeps the control-mode target of
 * RecordProhibitedActive at 1 while the mode change is awaited.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using static Omniace.Models.Constant;
using static Omniace.Models.Constant.GBMStructure;
using Omniace.Modules;
using Omniace.UserControls;
using Omniace.Views;
using Prism.Unity.Windows;
using Prism.Windows.Mvvm;
using Prism.Windows.Navigation;
using System;
using System.Linq;
using System.Numerics;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Core;
using Windows.ApplicationModel.DataTransfer;
using Windows.ApplicationModel.Resources;
using Windows.Devices.Enumeration;
using Windows.Devices.PointOfService;
using Windows.Foundation.Collections;
using Windows.Gaming.UI;
using Windows.Graphics.Display;
using Windows.Storage;
using Windows.Storage.Search;
using Windows.System;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace Omniace.ViewModels
{ 
    public partial class MainPageViewModel : ViewModelBase
    {
        #region パラメータファイルからのファイル取得

        #region 再開処理

        /// <summary>
        /// 印刷設定を初期化するか確認し、設定ファイルを読み込む
        /// </summary>
        public async void DialogLoadGUISettingPrintFile()
        {
            // Declared outside the using block so the answer is still available after the dialog
            // has been disposed.
            UctlDialogBox.DialogResult result;

            // The dialog is disposed as soon as ShowDialogAsync returns, before any settings file
            // is loaded.
            using (var dialog = new UctlDialogBox(this))
            {
                result = await dialog.ShowDialogAsync(
                    ResourceLoader.GetForViewIndependentUse().GetString("Initialization"),
                    ResourceLoader.GetForViewIndependentUse().GetString("DoYouInitializePtintingSettings"),
                    UctlDialogBox.Buttons.OKCancel,
                    true
                );
            }

            // Only OK loads anything; Cancel and any other result leave the current print settings
            // unchanged.
            switch (result)
            {
                case UctlDialogBox.DialogResult.OK:

                    // リプレイの場合はReplay（印刷設定）画面を読み込む
                    if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                    {
                        // Both branches pass the same folder, null and true; only the second
                        // argument (0 in Replay, 1 otherwise) depends on the display state.
                        await LoadGUISettingPrintFile(ParameterFolder, 0, null, true);
                    }
                    // リプレイON画面を読み込む
                    else
                    {
                        await LoadGUISettingPrintFile(ParameterFolder, 1, null, true);
                    }
                    break;

                case UctlDialogBox.DialogResult.Cancel:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// プリントプレビューダイアログ表示
        /// </summary>
        /// <returns></returns>
        public async Task PrintPreviewDialog()
        {
            // The dialog is created on first use and the same instance is shown on every later
            // call.
            if (printPreviewDialog == null)
            {
                printPreviewDialog = new UctlPrintPreviewDialog(this);
            }
            await printPreviewDialog.ShowDialogAsync();
        }

        #endregion 再開処理

        #region バックグラウンドサーチ

        /// <summary>
        /// バックグラウンドサーチ
        /// </summary>
        public async Task BackGroundSearch()
        {
            // AutoDeleteActive状態のとき
            for (int i = 0; i < 20; i++)
            {
                // Polls every 100 ms for at most 20 rounds, so the check stops after about two
                // seconds if the status never turns on.
                await Task.Delay(100);
                // The notice is shown only if AutoDeleteActiveStatus becomes true inside that
                // window. Otherwise the method ends with no message.
                if (MainControl.RA3100.RA3100Status.AutoDeleteActiveStatus)
                {
                    using (var dialog = new UctlDialogBox(this))
                    {
                        await dialog.ShowDialogAsync(
                            ResourceLoader.GetForViewIndependentUse().GetString("AutoDelete_"),
                            ResourceLoader.GetForViewIndependentUse().GetString("AutoDeleteIsOn") + Environment.NewLine
                            + ResourceLoader.GetForViewIndependentUse().GetString("DeleteRecordedDataExceed100MB"),  // 記録した100Mbを超えるデータは消去されます
                            UctlDialogBox.Buttons.OK,
                            true
                        );
                    }

                    // Leaving the loop here means the notice appears at most once per call,
                    // however long the status stays active.
                    break;
                }
            }
        }

        #endregion バックグラウンドサーチ

        #region リモート

        /// <summary>
        /// UIFコマンドコントロールモード用のタスク
        /// </summary>
        /// <returns></returns>
        public static async Task UIFCommandControlModeTask(string[] paramArray, MainPageViewModel viewModel)
        {
            int modeNo;
            // A missing or non-numeric mode number ends the task before the RecordProhibitedActive
            // flag is touched. The parsed number is cast straight to ControlModeEnum.
            if (paramArray.Length < 1 || !Int32.TryParse(paramArray[0], out modeNo))
            {
                return;
            }

            // The control-mode target of RecordProhibitedActive is set to 1 while the mode change
            // is awaited and set back to 0 after it, even if ControlModeChange throws.
            viewModel.MainControl.ComRACentral.WriteUIFParameter(
                GBMUIFParameter.RecordProhibitedActive,
                viewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(
                    ComRACentral.RecordProhibitedActiveTarget.ControlMode,
                    1
                )
            );
            try
            {
                // Awaiting here keeps the flag raised for the whole mode change, not just until
                // the change starts.
                await viewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChange
                ((RA3100RecordParameter.ControlModeEnum)modeNo);
            }
            finally
            {
                // This runs after the change completes or throws, so the control-mode target does
                // not stay at 1.
                viewModel.MainControl.ComRACentral.WriteUIFParameter(
                    GBMUIFParameter.RecordProhibitedActive,
                    viewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(
                        ComRACentral.RecordProhibitedActiveTarget.ControlMode,
                        0
                    )
                );
            }
        }

        /// <summary>
        /// UIFThumbnail用のタスク
        /// </summary>
        /// <returns></returns>
        public async Task UIFThumbnailTask(string[] paramArray)
        {
            //UIコマンドのパラメータを取り扱い
            await this.
            Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // スロット番号と(Module)系列,チャンネル番号
                int ySlotNo;

                // -1 marks the slot as not given. A missing or non-numeric first parameter does
                // not stop the command.
                if (paramArray.Length < 1 || !Int32.TryParse(paramArray[0], out ySlotNo))
                {
                    ySlotNo = -1; //パラメータ無視
                }

                int xChNo;  //TC系統の位置
                // The channel may be given as a letter A to D, which maps to 1 to 4, or as a
                // number. Both forms are 1-based. Any other text also counts as not given.
                if (paramArray.Length < 2)
                {
                    xChNo = -1; //パラメータ無視
                }
                else if (paramArray[1] == "A")
                {
                    xChNo = 1; //A
                }
                else if (paramArray[1] == "B")
                {
                    xChNo = 2; //B
                }
                else if (paramArray[1] == "C")
                {
                    xChNo = 3; //C
                }
                else if (paramArray[1] == "D")
                {
                    xChNo = 4; //D
                }
                else if (!Int32.TryParse(paramArray[1], out xChNo))
                {
                    xChNo = -1; //パラメータ無視
                }

                //値が存在する場合は現状のサムネイルのターゲット情報を上書き
                if (ySlotNo != -1 || xChNo != -1)
                {
                    // If only one of slot or channel is given, the other comes from the current
                    // target converted to 1-based. For example, with current slot index 2, the
                    // command "5" yields slot 5 with the current channel number plus one.
                    if (ySlotNo == -1)
                    {
                        ySlotNo = this.FooterThumbnail.TargetChannelSlotNo + 1; //加算
                    }
                    if (xChNo == -1)
                    {
                        xChNo = this.FooterThumbnail.TargetChannel.No + 1; //加算
                    }

                    //範囲外のスロット番号,チャンネル番号は無視
                    if (ySlotNo >= 1 && ySlotNo <= this.MainControl.RA3100.Slot.Count() &&
                        xChNo >= 1 && xChNo <= this.MainControl.RA3100.Slot[ySlotNo - 1].Module.Channels.Count())
                    {
                        // The 1-based slot must lie within the slot count and the channel within
                        // that slot's module channel count. Otherwise the target is left as it
                        // was. The values are stored back 0-based.
                        this.FooterThumbnail.TargetChannelSlotNo = ySlotNo - 1;
                        this.FooterThumbnail.TargetChannel = this.MainControl.RA3100.Slot[ySlotNo - 1].Module.Channels[xChNo - 1];
                        // In Replay the target still changes, but the selected-channel label is
                        // not rewritten.
                        if (this.GUIDisplayState != GUIDisplayStateEnum.Replay)
                        {
                            if (this.FooterThumbnail.TargetChannel != null)
                            {
                                // The label uses the 1-based slot number and the channel's display
                                // number, not the list index.
                                this.SelectedThumbnailChString = Channel.MakeChNumberText(
                                    (this.FooterThumbnail.TargetChannelSlotNo + 1).ToString(),
                                    this.FooterThumbnail.TargetChannel.ChNoForView
                                );
                            }
                            else
                            {
                                // A null entry in the module's channel list shows as "---" instead
                                // of a channel number.
                                this.SelectedThumbnailChString = "---";
                            }
                        }
                    }


                }

                //スケール設定のパラメータを取り扱い
                int scaleIndex;
                // The scale is handled independently, so a valid third parameter is applied even
                // when the slot or channel was ignored or out of range.
                if (paramArray.Length > 2 && Int32.TryParse(paramArray[2], out scaleIndex))
                {
                    // GetThumbnailScale turns the index into the scale for every display state.
                    // Only the selection index below depends on Replay.
                    this.FooterThumbnail.Scale = this.GetThumbnailScale(scaleIndex);
                    if (this.GUIDisplayState != GUIDisplayStateEnum.Replay)
                    {
                        // Sets the backing field and raises the change notification directly,
                        // instead of assigning through the ThumbnailSelectScaleIndex property.
                        this._ThumbnailSelectScaleIndex = scaleIndex;
                        this.RaisePropertyChanged("ThumbnailSelectScaleIndex");
                    }
                }

            });
        }

        /// <summary>
        /// UIFメッセージサムネイル用のタスク
        /// </summary>
        /// <param name="paramArray"></param>
        /// <returns></returns>
        public static async Task UIFMsgThumbnailTask(string[] paramArray, MainPageViewModel viewModel, CoreDispatcher dispatcher)
        {
            // Each invalid field returns from this callback, leaving every header, annotation and
            // footer text unchanged.
            await dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // These defaults only matter when "F" is given. The loops then ignore rowNo and
                // colNo.
                int rowNo = 0;
                int colNo = 0;
                string message = string.Empty;

                int paramNo;

                // "F" in the first or second parameter sets these flags, meaning all text kinds or
                // all lines respectively.
                bool disableRow = false;
                bool disableCol = false;

                /**
                 * テキスト種別指定(ヘッダ/アノテーション/フッタ)
                 */
                paramNo = 0;
                // The first parameter is the text kind: 0 header, 1 annotation, 2 footer, or "F"
                // for all three. Missing, empty or out-of-range values abort.
                if (paramArray.Length > paramNo && paramArray[paramNo] != string.Empty)
                {
                    if (paramArray[paramNo] == "F")
                    {
                        disableRow = true;
                    }
                    else if (!Int32.TryParse(paramArray[paramNo], out rowNo) ||
                        rowNo < 0 ||
                        rowNo > 2)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }

                /**
                 * メッセージの行No指定
                 */
                paramNo = 1;
                // The second parameter is the 1-based line number from 1 to 86, or "F" for every
                // line. Missing, empty or out-of-range values abort.
                if (paramArray.Length > paramNo && paramArray[paramNo] != string.Empty)
                {
                    if (paramArray[paramNo] == "F")
                    {
                        disableCol = true;
                    }
                    else if (!Int32.TryParse(paramArray[paramNo], out colNo) ||
                         colNo < 1 ||
                         colNo > 86)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }

                /**
                 * メッセージの母数の最大文字数分取出し
                 * 複数のパラメータに分かれて渡されてくるので、
                 * 先頭(STX)から最大文字数による制限の文字,終端(ETX)までの文字の取出し
                 */
                paramNo = 2;

                // The message text is everything from the third parameter onward. It is split
                // across parameters wherever it contained commas, so the pieces are rejoined with
                // ",". For example, pieces "STX AB" and "CD ETX" give "STX AB,CD ETX".
                if ((paramArray.Length > paramNo) && paramArray[paramNo] != string.Empty)
                {
                    string tempCommand = string.Empty;
                    /**
                     * STXか否か
                     * ＊STXが出現しなければ、メッセージに対していかなる影響なしとして、処理しない
                     */
                    if (paramArray[paramNo][0] != (int)AsciiEnum.Stx)
                    {
                        return;
                    }

                    /**
                     * ここから先でセットする文字
                     */
                    bool etxDetect = false;
                    for (int i = paramNo; i < paramArray.Length; i++)
                    {
                        /**
                        * EXTか否か
                        * ＊ETXが出現しなければ、メッセージに対していかなる影響なしとして、処理しない
                        */
                        for (int j = 0; j < paramArray[i].Length; j++)
                        {
                            // Copying stops at the first ETX. Characters after it in the same
                            // piece, and all later parameters, are dropped.
                            if (paramArray[i][j] == (int)AsciiEnum.Etx)
                            {
                                tempCommand += paramArray[i][j];
                                etxDetect = true;
                                break;
                            }
                            else
                            {
                                tempCommand += paramArray[i][j];
                            }
                        }
                        // A comma is appended only when the piece ended without ETX. This restores
                        // the separator that split the text.
                        if (etxDetect)
                        {
                            break;
                        }
                        /**
                         * １つのパラメータに含まれている文字数分処理
                         * 取る値を増加
                         */
                        tempCommand += ",";
                    }

                    /**
                     * ここでETXが出現してない場合
                     * メッセージに対していかなる影響なしとして、処理しない
                     */
                    if (etxDetect == false)
                    {
                        // Reaching the end of the parameters without ETX means the message is
                        // incomplete, so nothing is changed.
                        return;
                    }

                    /**
                     * 指定上限文字数より継続した文字列を受信した場合は
                     * メッセージに対していかなる影響なしとして、処理しない
                     **/
                    if (tempCommand.Length > 62)
                    {
                        // The 62-character limit counts STX, ETX and the restored commas, so the
                        // stored message is at most 60 characters.
                        return;
                    }

                    /**
                     * ここから先でセットする文字
                     * 先頭(STX)と終端(ETX)を除いた文字をセット
                     */
                    message = tempCommand.Substring(1, tempCommand.Length - 2);

                    /**
                     * テキスト3パターンでセット
                     */
                    for (int textKind = 0; textKind < 3; textKind++)
                    {
                        /**
                        * テキスト種別の指定がある時は、対象テキストのみ実施
                        */
                        if (!disableRow)
                        {
                            /**
                          * テキスト別処理
                          */
                            textKind = rowNo;
                        }
                        // With a given kind, textKind is overwritten with rowNo and the loop
                        // breaks after one pass. With "F", kinds 0, 1 and 2 are each written.
                        switch (textKind)
                        {
                            case 0: // ヘッダ
                                // With a given line, i jumps to colNo - 1, one assignment is made,
                                // and the loop breaks. With "F", every entry gets the message. The
                                // bound check means a line beyond the list, such as 86 on a
                                // shorter list, changes nothing.
                                for (int i = 0; i < viewModel.PrintHeaderViewModel.PrintTextMonitorList.Count; i++)
                                {
                                    if (!disableCol)
                                    {
                                        /**
                                         * 行指定がある時は、対象行のみ実施
                                         */
                                        i = colNo - 1;
                                    }
                                    /*カウントと列数指定の一致で対象行指定で処理走らせるため、カウントチェック*/
                                    if (i < viewModel.PrintHeaderViewModel.PrintTextMonitorList.Count)
                                    {
                                        // The list entry is replaced, not appended, so the list
                                        // keeps its length.
                                        viewModel.PrintHeaderViewModel.PrintTextMonitorList[i] = message;
                                    }
                                    if (!disableCol)
                                    {
                                        /**
                                        * 行指定がある時は、対象行のみ実施
                                        * 行指定がなければ、for文処理
                                        */
                                        break;
                                    }
                                }
                                break;

                            case 1: // アノテーション
                                // Same line selection and bound check as the header case, applied
                                // to the annotation list.
                                for (int i = 0; i < viewModel.PrintAnnotationViewModel.PrintTextMonitorList.Count; i++)
                                {
                                    if (!disableCol)
                                    {
                                        /**
                                         * 行指定がある時は、対象行のみ実施
                                         */
                                        i = colNo - 1;
                                    }
                                    /*カウントと列数指定の一致で対象行指定で処理走らせるため、カウントチェック*/
                                    if (i < viewModel.PrintAnnotationViewModel.PrintTextMonitorList.Count)
                                    {
                                        viewModel.PrintAnnotationViewModel.PrintTextMonitorList[i] = message;
                                    }
                                    if (!disableCol)
                                    {
                                        /**
                                        * 行指定がある時は、対象行のみ実施
                                        * 行指定がなければ、for文処理
                                        */

                                        break;
                                    }
                                }
                                break;

                            case 2: // フッタ

                                // Same line selection and bound check, applied to the footer list.
                                for (int i = 0; i < viewModel.PrintFooterViewModel.PrintTextMonitorList.Count; i++)
                                {
                                    if (!disableCol)
                                    {
                                        /**
                                         * 行指定がある時は、対象行のみ実施
                                         */
                                        i = colNo - 1;
                                    }
                                    /*カウントと列数指定の一致で対象行指定で処理走らせるため、カウントチェック*/
                                    if (i < viewModel.PrintFooterViewModel.PrintTextMonitorList.Count)
                                    {
                                        viewModel.PrintFooterViewModel.PrintTextMonitorList[i] = message;
                                    }
                                    if (!disableCol)
                                    {
                                        /**
                                        * 行指定がある時は、対象行のみ実施
                                        * 行指定がなければ、for文処理
                                        */
                                        break;
                                    }
                                }
                                break;
                        }
                        /**
                         * テキスト別処理
                         */
                        if (!disableRow)
                        {
                            // Ends the kind loop after the single requested kind has been written.
                            break; //ここでFor文抜ける
                        }
                    }
                }
                return;
            });
        }

        /// <summary>
        /// UIF YTグラフ設定用のタスク
        /// </summary>
        /// <param name="paramArray"></param>
        /// <returns></returns>
        public static async Task UIFYTGraphSettingTask(string[] paramArray, MainPageViewModel viewModel, CoreDispatcher dispatcher)
        {
            // Seven optional settings are applied in order, and empty or missing entries are
            // skipped. The first invalid value stops processing, but earlier settings stay
            // applied. For example, "1,,5" sets the grid color to 1, skips the second setting,
            // then stops at the out-of-range 5.
            await dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                /**
                 * YTグラフフレーム色変更
                 */
                int colorNo;
                // Frame color index in the range 0 to 2.
                if (paramArray.Length > 0 && paramArray[0] != string.Empty)
                {
                    if (!Int32.TryParse(paramArray[0], out colorNo) ||
                        colorNo < 0 ||
                        colorNo > 2)
                    {
                        /**
                         * メッセージに対して
                         * コマンドに対してのエラー等は視覚化しない
                         */
                        return;
                    }
                    viewModel.YTGridColorIndex = colorNo;
                }

                /**
                 * YT温度設定線表示設定
                 */
                int isDisplay;
                // Each on/off setting accepts only 0 or 1. Convert.ToBoolean then maps 0 to false
                // and 1 to true.
                if (paramArray.Length > 1 && paramArray[1] != string.Empty)
                {
                    if (!Int32.TryParse(paramArray[1], out isDisplay) ||
                        isDisplay < 0 ||
                        isDisplay > 1)
                    {
                        /**
                         * メッセージに対して
                         * コマンドに対してのエラー等は視覚化しない
                         */
                        return;
                    }
                    viewModel.YTTriggerLineEnable = Convert.ToBoolean(isDisplay);
                }

                /**
                 * YT保存マーク表示
                 */
                if (paramArray.Length > 2 && paramArray[2] != string.Empty)
                {
                    if (!Int32.TryParse(paramArray[2], out isDisplay) ||
                        isDisplay < 0 ||
                        isDisplay > 1)
                    {
                        /**
                         * メッセージに対して
                         * コマンドに対してのエラー等は視覚化しない
                         */
                        return;
                    }
                    viewModel.YTMarkLineEnable = Convert.ToBoolean(isDisplay);
                }

                /**
                 * YT 追従カーソル表示
                 */
                if (paramArray.Length > 3 && paramArray[3] != string.Empty)
                {
                    if (!Int32.TryParse(paramArray[3], out isDisplay) ||
                        isDisplay < 0 ||
                        isDisplay > 1)
                    {
                        /**
                         * メッセージに対して
                         * コマンドに対してのエラー等は視覚化しない
                         */
                        return;
                    }
                    viewModel.YTFollowCursorEnable = Convert.ToBoolean(isDisplay);
                }

                /**
                 * YT 検索ライン線表示
                 */
                if (paramArray.Length > 4 && paramArray[4] != string.Empty)
                {
                    if (!Int32.TryParse(paramArray[4], out isDisplay) ||
                          isDisplay < 0 ||
                          isDisplay > 1)
                    {
                        /**
                         * メッセージに対して
                         * コマンドに対してのエラー等は視覚化しない
                         */
                        return;
                    }
                    viewModel.YTSearchResultLineEnable = Convert.ToBoolean(isDisplay);
                }

                /**
                 * YTX軸ノテイション設定
                 */
                int xAxisMonitor;
                // X-axis notation in the range 0 to 2, cast directly to XAxisNotationEnum.
                if (paramArray.Length > 5 && paramArray[5] != string.Empty)
                {
                    if (!Int32.TryParse(paramArray[5], out xAxisMonitor) ||
                           xAxisMonitor < 0 ||
                           xAxisMonitor > 2)
                    {
                        /**
                         * メッセージに対して
                         * コマンドに対してのエラー等は視覚化しない
                         */
                        return;
                    }
                    viewModel.YTXAxisNotationMonitor = (XAxisNotationEnum)xAxisMonitor;
                }
                /**
                 * YT UTCノテイション設定
                 */

                if (paramArray.Length > 6 && paramArray[6] != string.Empty)
                {
                    if (!Int32.TryParse(paramArray[6], out isDisplay) ||
                           isDisplay < 0 ||
                           isDisplay > 1)
                    {
                        /**
                         * メッセージに対して
                         * コマンドに対してのエラー等は視覚化しない
                         */
                        return;
                    }
                    // Unlike the other settings, this one is stored on GraphSetting_Monitor rather
                    // than on a view-model property.
                    viewModel.GraphSetting_Monitor.YTDispTSPBPSEnable = Convert.ToBoolean(isDisplay);
                }
            });
        }
        #endregion リモート

        #endregion パラメータファイルからのファイル取得
    }
}
