/*
 * Processes one batch of scroll sample data for YT chart monitor and MFG record printing, and
 * advances the print state machine held in mtrPrintStatus. Each sample carries a status byte,
 * which is scanned for MFG record-bit (0x10) and external-trigger (0x08) edges. These edges and
 * the view model's print status become start and stop requests. Chart image data is drawn and sent
 * to the built-in printer, and the Closing0 to Closing4 stop sequence leads back to Waiting. Edge
 * history and pending requests live in fields such as preStatus, recStartFlg, extStartFlg,
 * recStopFlg and recSampleCount, so batches must arrive in sample order, and a request found in
 * one call may only be acted on in a later one.
 */
using System;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Navigation;
using Omniace.Models;

namespace Omniace.UserControls
{
    /// <summary>
    /// YTファイル印字チャートコントロールを表示&制御する。
    /// </summary>
    public sealed partial class UctlYt : UserControl
    {
        /// <summary>
        /// モニタ印字を行います。
        /// </summary>
        /// <param name="printCount">印字処理　 (playCount 印字では  = 1)</param>
        private void ChartYT_MonitorPrint(uint printCount)
        {
            RA3100RecordParameter emRecordPara = ViewModel.MainControl.RA3100.RA3100RecordParameter;
            PrinterRecordParameter recPrinterPara = emRecordPara.PrinterRecordParameter;
            RA3100Status emStatus = ViewModel.MainControl.RA3100.RA3100Status;
            PrinterRecordStatus recPrinterStatus = emStatus.PrinterRecordStatus;
            // prtStatus is a snapshot of the printer state at entry, while several later checks
            // read BuiltInPrinter.Status live and can see a newer value.
            RAPrinter.PrinterFuncStatus prtStatus = ViewModel.MainControl.BuiltInPrinter.Status;
            RA3100Status.Status RecordStatus = emStatus.RecordStatus;

            // sampleCount starts as the whole batch but can change: an external-trigger falling
            // edge cuts it to that sample, and during MFG recording it is replaced by the last
            // sample with the record bit set.
            uint sampleCount = printCount;
            byte[] buffVal = gBMPrinterScrollSampleData.dVal;
            // Each sample occupies oneDataSampleSize bytes, and the status byte of sample i
            // (counting from 1) is at (i + 1) * oneDataSampleSize - 2; with a size of 10, sample
            // 1's status is at index 18 and the preceding block's status at index 8.
            int oneDataSampleSize = recPrinterStatus.OneSampleDataSize;
            // Set to 1 when the printer has to change speed; a nonzero value skips the whole print
            // state machine below for this call.
            int startPoint = 0;
            uint mfgSampleCount = 0;
            // Set when a sample without the record bit arrives while MFG recording is under way,
            // which ends the MFG record without waiting for the sample count or timeout.
            bool mfgRecordWaitFlag = false;
            // A speed check is made only while monitor printing is already running on a recording
            // printer.
            if ((ViewModel.PrintStatus == ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTScrollMonitorPrinting) && (prtStatus == RAPrinter.PrinterFuncStatus.Recording))
            {
                RAPrinter.DataSpeed ds = new RAPrinter.DataSpeed();
                // If reading or converting the sampling time throws, the speed falls back to
                // S0_167Hz so a chart speed can still be computed.
                try
                {
                    ds.SelectedDataSpeed = (RAPrinter.DataSpeedEnum)recPrinterPara.SamplingTime.Value;
                }
                catch (Exception)
                {
                    ds.SelectedDataSpeed = RAPrinter.DataSpeedEnum.S0_167Hz;
                }
                // AnySpeed needs the explicit speed setting as well before the chart speed can be
                // derived.
                if (ds.SelectedDataSpeed == RAPrinter.DataSpeedEnum.AnySpeed)
                {
                    ds.AnySpeedSetting = recPrinterPara.SamplingTime.AnySpeed;
                }
                // When the chart speed for the current sampling time differs from the printer's
                // speed, the header is printed again with a fresh start time and the printer speed
                // is changed.
                if (RAPrinter.GetChartSpeed(ds) != ViewModel.MainControl.BuiltInPrinter.PrintSpeed)
                {
                    startPoint = 1;
                    RecStartDateTimeForPrint = DateTime.Now;
                    // Date and record name are printed only when enabled for monitor printing;
                    // otherwise empty strings are passed.
                    string strTime = ViewModel.PrintDateEnableMonitor ? DateTimeToString.GetString(RecStartDateTimeForPrint, DateTimeToString.DisplayUpTo.Seconds) : string.Empty;
                    string strRecName = ViewModel.PrintRecordNameEnableMonitor ? ViewModel.MainControl.RA3100.RecordDataInfo.Name : string.Empty;
                    //印字チャートにコメントを書き込んで、ビルトインプリンタへ送るデータを設定
                    PrintInitialize(recPrinterPara.SamplingTime, strTime, strRecName, ViewModel.PrintDataSpeedTypeMonitor, ViewModel.GraphSetting_Monitor, recPrinterPara.AnySpeedActive);
                    //ビルトインプリンタの印字速度を変更する
                    ViewModel.MainControl.BuiltInPrinter.ChangePrinterSpeed(ds);
                }
            }
            // The batch must hold at least sampleCount blocks; if not, the call returns before
            // preStatus, the state machine or prePrtStatus is updated.
            if (buffVal.Length < sampleCount * oneDataSampleSize)
            {
                return;
            }
            // penrecStartPoint is the sample where drawing starts; it stays 0 unless an external
            // rising edge or an MFG record start sets it.
            int penrecStartPoint = 0;
            // endPoint and mfgStartPoint stay 0 when no sample has the record bit, so an MFG
            // recording call with no such sample draws nothing.
            uint endPoint = 0;
            uint mfgStartPoint = 0;
            //MFGデータ記録完了が成立時の判定
            if ((emStatus.ControlModeStatus == RA3100RecordParameter.ControlModeEnum.MFG) )
            {
                // MFG start and end are tracked only while print and record are both active and
                // the sample size is positive; otherwise the else branch drops the pending start.
                if (recPrinterPara.PrintActive && (recPrinterPara.RecordActive == 1) && (oneDataSampleSize > 0))
                {
                    // With record bits 0,0,1,1,0,0 in blocks 0 to 5 and sampleCount 5: sample 2
                    // rises from 0, so mfgStartPoint is 2; samples 2 and 3 give mfgSampleCount 2
                    // and endPoint 3; sample 4 sets mfgRecordWaitFlag if MFG recording is under
                    // way.
                    for (uint i = 1; i <= sampleCount; i++)
                    {
                        if ((buffVal[(i + 1) * oneDataSampleSize - 2] & 0x10) != 0)
                        {
                            mfgSampleCount++;
                            endPoint = i;
                            // The preceding block's status separates a rising record bit from a
                            // continuing one; a start request is raised only from Waiting, but
                            // mfgStartPoint is taken at every rising edge.
                            if ((buffVal[i * oneDataSampleSize - 2] & 0x10) == 0)
                            {
                                if (mtrPrintStatus == PenRecStatus.Waiting)
                                {
                                    // A new MFG start resets the sample count and the finish
                                    // timer, where -1 means the timer has not started.
                                    recStartFlg = true;
                                    recStopFlg = false;
                                    recSampleCount = 0;
                                    recFinishTimeCount = -1;
                                }
                                mfgStartPoint = i;
                            }
                        }
                        else
                        {
                            if ((mtrPrintStatus == PenRecStatus.RecoedStartMFG) || (mtrPrintStatus == PenRecStatus.RecoedingMFG))
                            {
                                mfgRecordWaitFlag = true;//振り切りのため終了待ちへ移行するとき
                            }
                        }
                    }
                    // mFGGetRecordStart asks for an MFG start without a rising edge in the data;
                    // it is consumed here whether or not the state was Waiting.
                    if (mFGGetRecordStart)
                    {
                        if (mtrPrintStatus == PenRecStatus.Waiting)
                        {
                            recStartFlg = true;
                            recStopFlg = false;
                            recSampleCount = 0;
                            recFinishTimeCount = -1;
                        }
                        mFGGetRecordStart = false;
                    }
                    // recSampleCount accumulates record-bit samples across calls since the last
                    // start, for comparison with the recorder's RecordTotalSampleCount.
                    recSampleCount += mfgSampleCount;
                    // The end of an MFG record is judged only while record printing, once the
                    // recorder reports RecordClosing or WaitRecordProhibite, and only until a stop
                    // has been requested.
                    if ((ViewModel.PrintStatus == ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTScrollRecordPrinting) 
                        && ((RecordStatus == RA3100Status.Status.RecordClosing) || (RecordStatus == RA3100Status.Status.WaitRecordProhibite))
                        && !recStopFlg)
                    {
                        //印字データの終わりを検知。
                        if (recFinishTimeCount < 0)
                        {
                            // recFinishTimeCount keeps the sw time at which closing was first
                            // seen, so the 10000 ms timeout runs from there.
                            recFinishTimeCount = sw.ElapsedMilliseconds;
                        }
                        // A stop is requested when the record bit dropped in this batch, when 10
                        // seconds have passed since closing began, or when the counted samples
                        // equal the recorder's total while a start is pending or the state lies
                        // between Waiting and Closing0 in PenRecStatus order.
                        if (mfgRecordWaitFlag || ((sw.ElapsedMilliseconds - recFinishTimeCount) > 10000)
                            || ((((mtrPrintStatus == PenRecStatus.Waiting) && recStartFlg)
                                || ((mtrPrintStatus > PenRecStatus.Waiting) && (mtrPrintStatus < PenRecStatus.Closing0)))
                                && (recPrinterStatus.RecordTotalSampleCount == recSampleCount)))
                        {
                            //MFGデータ記録完了時
                            recStopFlg = true;
                            mfgRecordWaitFlag = false;
                        }
                    }
                }
                else
                {
                    // With print or record inactive, a pending start request is dropped, and a
                    // closing recorder is reported at once through YTRecordClosedEvent.
                    mFGGetRecordStart = false;
                    if ((emStatus.RecordStatus == RA3100Status.Status.RecordClosing) || (emStatus.RecordStatus == RA3100Status.Status.WaitRecordProhibite))
                    {
                        ViewModel.YTRecordClosedEvent = true;
                    }
                }
            }
            //EXTトリガー成立時の判定
            if ((recPrinterPara.SamplingTime.GetNs() <= Constant.PrintStartSelectThresholdMin)
                && (recPrinterPara.SamplingTime.Value != SamplingTime.SamplingTimeSelect.EXTERNAL)
                && (oneDataSampleSize > 0))
            {
                // External trigger edges are checked only outside the recorder states that lie
                // after Record and up to RecordClosing (the closing of a record), and never while
                // WaitRecordProhibite is set.
                if ((emStatus.RecordStatus <= RA3100Status.Status.Record) || (emStatus.RecordStatus > RA3100Status.Status.RecordClosing))
                {
                    if (emStatus.RecordStatus != RA3100Status.Status.WaitRecordProhibite)
                    {
                        // preStatus holds the status of the previous sample, carried across calls,
                        // so an edge that falls between two batches is still caught.
                        for (uint i = 1; i <= sampleCount; i++)
                        {
                            // The status byte is widened to short; only bits 0x08 and 0x04 are
                            // tested.
                            short status = buffVal[(i + 1) * oneDataSampleSize - 2];
                            // A rising 0x08 edge requests an external start at this sample; while
                            // Feeding it is accepted only when bit 0x04 is clear, but
                            // PenrecStartType becomes SIG in both cases.
                            if (((status & 0x0008) != 0) && ((preStatus & 0x0008) == 0))
                            {
                                if (ViewModel.PrintStatus == ViewModels.MainPageViewModel.PrintKeyStatusEnum.Feeding)
                                {
                                    if ((status & 0x0004) == 0)
                                    {
                                        extStartFlg = true;
                                        extStopFlg = false;
                                        penrecStartPoint = (int)i;
                                    }
                                }
                                else
                                {
                                    extStartFlg = true;
                                    extStopFlg = false;
                                    penrecStartPoint = (int)i;
                                }
                                ViewModel.PenrecStartType = ViewModels.MainPageViewModel.PrintCtrlType.SIG;
                            }
                            else
                            {
                                // A falling 0x08 edge stops printing only after an external start
                                // or during monitor printing.
                                if (extStartFlg || (ViewModel.PrintStatus == ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTScrollMonitorPrinting))
                                {
                                    if (((status & 0x0008) == 0) && ((preStatus & 0x0008) != 0))
                                    {
                                        extStartFlg = false;
                                        extStopFlg = true;
                                        // Cutting sampleCount to i also ends the loop after this
                                        // sample, so later samples in the batch are neither
                                        // scanned nor drawn.
                                        sampleCount = i;
                                        ViewModel.PenrecStopType = ViewModels.MainPageViewModel.PrintCtrlType.SIG;
                                    }
                                }
                            }
                            // Updated for every scanned sample, so each edge is reported once.
                            preStatus = status;
                        }
                    }
                }
            }
            // The status of the last used sample is kept for the next call; this also covers calls
            // where the external-trigger scan was skipped, and the bounds check keeps the read
            // inside the buffer.
            if ((sampleCount > 0) && (oneDataSampleSize > 0) && ((sampleCount + 1) * oneDataSampleSize - 2 < buffVal.Length))
            {
                preStatus = buffVal[(sampleCount + 1) * oneDataSampleSize - 2];
            }
            // A pending MFG start switches print status to record printing, so the MFG start path
            // below runs in this same call; mfgRecStartFlg makes the record header print later.
            if (recStartFlg)
            {
                mtrPrintStatus = PenRecStatus.RecoedStartMFG;
                recStartFlg = false;
                ViewModel.PrintStatus = ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTScrollRecordPrinting;
                mfgRecStartFlg = true;
            }
            // An external start is taken only from the Waiting print status and when printing is
            // not prohibited; otherwise extStartFlg stays set and is retried on later calls.
            if (extStartFlg && (ViewModel.PrintStatus == ViewModels.MainPageViewModel.PrintKeyStatusEnum.Waiting) &&
                (!ViewModel.PrintProhibit))
            {
                mtrPrintStatus = PenRecStatus.RecordStartExt;
                extStartFlg = false;
                // Switching print status to monitor printing lets the start path below run in this
                // same call.
                ViewModel.PrintStatus = ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTScrollMonitorPrinting;
            }
            // MFG記録中判定時
            if((mtrPrintStatus == PenRecStatus.RecoedStartMFG)||(mtrPrintStatus == PenRecStatus.RecoedingMFG))
            {
                // While MFG recording, only the samples up to the last record-bit sample are
                // drawn, starting at the record-bit rising edge; this overrides any
                // external-trigger cut made above.
                sampleCount = endPoint;
                penrecStartPoint = (int)mfgStartPoint;
            }
            // Monitor printing that is requested while the state machine is Waiting and no printer
            // error is flagged takes the button start path.
            if((mtrPrintStatus == PenRecStatus.Waiting)&&(!ViewModel.PrinterError)&&
                   (ViewModel.PrintStatus == ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTScrollMonitorPrinting))
            {
                   mtrPrintStatus = PenRecStatus.RecordStartBtn;
            }
            if (startPoint == 0) // 印字速度が異なる場合は印字しない
            {
                // For an MFG start, SheetNumber is turned into an array index by subtracting 1, so
                // SheetNumber 1 selects SheetSettingArray[0].
                if (((mtrPrintStatus == PenRecStatus.RecoedStartMFG))
                    && (ViewModel.PrintStatus == ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTScrollRecordPrinting))
                {
                    // The error flag is cleared before starting, so the check further down sees
                    // only an error dialog that opened after this point.
                    ViewModel.PrinterErrorDialogOpened = false;
                    ViewModel.UpdatePrintLED((int)UpdatePrintLEDColor.ON_OPR);//モニタLED オペレート色表示
                                                                              //印字チャートにコメントを書き込んで、ビルトインプリンタへ送るデータを設定
                    printSheetNo = (emRecordPara.PrinterRecordParameter.SheetNumber - 1);
                    // The chart image is only cleared here; the record header is printed later,
                    // once record info arrives (see mfgRecStartFlg below).
                    ClearPrintImage(recPrinterPara.SamplingTime, 0, ViewModel.GraphSetting_Monitor);
                    //ビルトインプリンタスタートコマンド送信
                    RAPrinter.DataSpeed ds = new RAPrinter.DataSpeed();
                    try
                    {
                        ds.SelectedDataSpeed = (RAPrinter.DataSpeedEnum)ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.Value;
                    }
                    catch (Exception)
                    {
                        ds.SelectedDataSpeed = RAPrinter.DataSpeedEnum.S0_167Hz;
                    }
                    if (ds.SelectedDataSpeed == RAPrinter.DataSpeedEnum.AnySpeed)
                    {
                        ds.AnySpeedSetting = ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.AnySpeed;
                    }
                    ViewModel.PrintYTStartReadyMonitor(ds, ViewModel.SheetSetting);
                    StartChMarkPrint(ViewModel.SheetSettingArray[printSheetNo]);
                    // Send counters restart at zero for the new chart.
                    sendPrtYTXpos = 0;
                    sendTotalSampleCount = 0;
                    mtrPrintStatus = PenRecStatus.RecoedingMFG;
                    // preMtrPrintStatus remembers which kind of recording runs; the error stop
                    // path uses it to choose between the record and monitor stop statuses.
                    preMtrPrintStatus = mtrPrintStatus;
                    // If an error dialog opened while starting, printing is abandoned: STOP is
                    // sent to the recorder on a background task, and the state jumps to Closing4
                    // to wait for the printer to return to DeviceFound.
                    if (ViewModel.PrinterErrorDialogOpened)
                    {
                        printTotalSampleCount = 0;
                        sendTotalSampleCount = 0;
                        ViewModel.PrintStatus = ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTRecordPrintStopChecking;
                        // YTフォームの記録停止シーケンス開始
                        _ = Task.Run(async () =>
                        {
                            // When the Doring flag is set, the command is skipped and the flag
                            // consumed, so one flag suppresses one command.
                            if (ViewModel.Doring_UICommandPrintControl_PENREC)
                            {
                                ViewModel.Doring_UICommandPrintControl_PENREC = false;
                            }
                            else
                            {
                                ComRACentral.CmdResult eCode = await ViewModel.MainControl.ComRACentral.SendCmdRetRetry(
                                    ComRACentral.CommandCode.E11, "3,STOP", Constant.TIMEOUT_RA3100_REC_STOP, 9, Constant.Interval_RA3100_REC_STOP);
                                // The task does not block this method; if it later gets no ACK, it
                                // sets both statuses back to Waiting, overriding Closing4.
                                if (eCode.Ret != ComRACentral.CmdResult.Result.ACK)
                                {
                                    ViewModel.PrintStatus = ViewModels.MainPageViewModel.PrintKeyStatusEnum.Waiting;
                                    mtrPrintStatus = PenRecStatus.Waiting;
                                    return;
                                }
                            }
                        }).ConfigureAwait(false);
                        mtrPrintStatus = PenRecStatus.Closing4;
                        ViewModel.PrinterErrorDialogOpened = false;
                    }
                }
                // Button and external starts share this path and differ only in the recording
                // state they move to.
                if ((mtrPrintStatus == PenRecStatus.RecordStartBtn) || (mtrPrintStatus == PenRecStatus.RecordStartExt))
                {
                    if (ViewModel.PrintStatus == ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTScrollMonitorPrinting)
                    {
                        ViewModel.PrinterErrorDialogOpened = false;
                        ViewModel.UpdatePrintLED((int)UpdatePrintLEDColor.ON_OPR);//モニタLED オペレート色表示
                        // Monitor printing uses the selected sheet number as the array index
                        // directly, unlike the MFG path, which subtracts one.
                        printSheetNo = ViewModel.SelectedSheetNumber;
                        RecStartDateTimeForPrint = DateTime.Now;
                        this.dateTimeOffsetSamplePoints = 0; //サンプル開始時刻 = ポイントなしなので0とする
                        string strTime = ViewModel.PrintDateEnableMonitor ? DateTimeToString.GetString(RecStartDateTimeForPrint, DateTimeToString.DisplayUpTo.Seconds) : string.Empty;
                        string strRecName = ViewModel.PrintRecordNameEnableMonitor ? ViewModel.MainControl.RA3100.RecordDataInfo.Name : string.Empty;
                        //印字チャートにコメントを書き込んで、ビルトインプリンタへ送るデータを設定
                        PrintInitialize(recPrinterPara.SamplingTime, strTime, strRecName, ViewModel.PrintDataSpeedTypeMonitor, ViewModel.GraphSetting_Monitor, recPrinterPara.AnySpeedActive);
                        //オートナンバリング更新
                        if (ViewModel.MainControl.RA3100.RecordDataInfo.IsAutoNumbering)
                        {
                            // The auto number is incremented on the UI dispatcher without waiting,
                            // so the increment may land after this method returns.
                            _ = Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                            {
                                ViewModel.MainControl.RA3100.RecordDataInfo.AutoNumberingNo++;
                            });
                        }

                        //ビルトインプリンタスタートコマンド送信
                        RAPrinter.DataSpeed ds = new RAPrinter.DataSpeed();
                        try
                        {
                            ds.SelectedDataSpeed = (RAPrinter.DataSpeedEnum)ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.Value;
                        }
                        catch (Exception)
                        {
                            ds.SelectedDataSpeed = RAPrinter.DataSpeedEnum.S0_167Hz;
                        }
                        if (ds.SelectedDataSpeed == RAPrinter.DataSpeedEnum.AnySpeed)
                        {
                            ds.AnySpeedSetting = ViewModel.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.AnySpeed;
                        }
                        // PENREC START carries the start type, which is SIG after an external
                        // edge; the command is not awaited, so its result does not affect this
                        // call.
                        if (ViewModel.Doring_UICommandPrintControl_PENREC) //ドアリング動作
                        {
                            ViewModel.Doring_UICommandPrintControl_PENREC = false;
                        }
                        else
                        {
                            _ = ViewModel.MainControl.ComRACentral.SendCmdRetRetry(
                                ComRACentral.CommandCode.E11,
                                "3,PENREC START " + ViewModel.PenrecStartType.ToString(),
                                60000,
                                9,
                                100);
                        }
                        ViewModel.PrintYTStartReadyMonitor(ds, ViewModel.SheetSetting);
                        StartChMarkPrint(ViewModel.SheetSettingArray[printSheetNo]);
                        sendPrtYTXpos = 0;
                        sendTotalSampleCount = 0;
                        if (mtrPrintStatus == PenRecStatus.RecordStartBtn)
                        {
                            mtrPrintStatus = PenRecStatus.RecordingBtn;
                        }
                        else if (mtrPrintStatus == PenRecStatus.RecordStartExt)
                        {
                            mtrPrintStatus = PenRecStatus.RecordingExt;
                        }
                        preMtrPrintStatus = mtrPrintStatus;
                        // The same error abort as in the MFG path, but with the monitor
                        // stop-checking status.
                        if (ViewModel.PrinterErrorDialogOpened)
                        {
                            printTotalSampleCount = 0;
                            sendTotalSampleCount = 0;
                            ViewModel.PrintStatus = ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTMonitorPrintStopChecking;
                            // YTフォームの記録停止シーケンス開始
                            _ = Task.Run(async () =>
                            {
                                if (ViewModel.Doring_UICommandPrintControl_PENREC)
                                {
                                    ViewModel.Doring_UICommandPrintControl_PENREC = false;
                                }
                                else
                                {
                                    ComRACentral.CmdResult eCode = await ViewModel.MainControl.ComRACentral.SendCmdRetRetry(
                                     ComRACentral.CommandCode.E11, "3,STOP", Constant.TIMEOUT_RA3100_REC_STOP, 9, Constant.Interval_RA3100_REC_STOP);
                                    if (eCode.Ret != ComRACentral.CmdResult.Result.ACK)
                                    {
                                        ViewModel.PrintStatus = ViewModels.MainPageViewModel.PrintKeyStatusEnum.Waiting;
                                        mtrPrintStatus = PenRecStatus.Waiting;
                                        return;
                                    }
                                }
                            }).ConfigureAwait(false);
                            mtrPrintStatus = PenRecStatus.Closing4;
                            ViewModel.PrinterErrorDialogOpened = false;
                        }
                    }
                }
                //ビルトインプリンタに印字データ送信
                if ((mtrPrintStatus == PenRecStatus.RecordingBtn) || (mtrPrintStatus == PenRecStatus.RecordingExt) || (mtrPrintStatus == PenRecStatus.RecoedingMFG))
                {
                    // Nothing is drawn while the printer reports ReRecordStandby; the live printer
                    // status is read here, not the snapshot.
                    if (ViewModel.MainControl.BuiltInPrinter.Status != RAPrinter.PrinterFuncStatus.ReRecordStandby)
                    {
                        int printScale = (int)recPrinterPara.SamplingTime.GetPrintScale();
                        // Draws the batch, limited by sampleCount and starting at
                        // penrecStartPoint, into the scroll print image.
                        PrintYTChartDrawScrollPP(gBMPrinterScrollSampleData.dVal, sampleCount, recPrinterStatus.OneSampleDataSize, ViewModel.SheetSettingArray[printSheetNo], emStatus.ControlModeStatus == RA3100RecordParameter.ControlModeEnum.RandD, printScale, recPrinterPara.SamplingTime, penrecStartPoint, ViewModel.PrintXAxsisEnableMonitor);
                        if (sampleCount > 0)
                        {
                            // firstYTPrintFlg is cleared on the first call that draws any samples.
                            firstYTPrintFlg = false;
                        }
                        if (mtrPrintStatus == PenRecStatus.RecoedingMFG)
                        {
                            //MFGの記録開始後初回一定量印字完了後
                            if ((emStatus.RecordStatus == RA3100Status.Status.Record)
                                || (emStatus.RecordStatus == RA3100Status.Status.RecordClosing)
                                || (emStatus.RecordStatus == RA3100Status.Status.WaitRecordProhibite))
                            {
                                // The MFG header waits until RecordDataInfo.UpdateCount differs
                                // from the value seen last, so it prints the date and name of the
                                // new record.
                                if (mfgRecStartFlg && (preRecInfoUpdateCount != ViewModel.MainControl.RA3100.RecordDataInfo.UpdateCount))
                                {
                                    mfgRecStartFlg = false;
                                    preRecInfoUpdateCount = ViewModel.MainControl.RA3100.RecordDataInfo.UpdateCount;
                                    string strTime = ViewModel.PrintDateEnableMonitor ? ViewModel.MainControl.RA3100.RecordDataInfo.DateTimeForView : string.Empty;
                                    string strRecName = ViewModel.PrintRecordNameEnableMonitor ? ViewModel.MainControl.RA3100.RecordDataInfo.Name : string.Empty;
                                    PrintDateRecordNamePrintSpeed(recPrinterPara.SamplingTime, recPrinterPara.SamplingTime, strTime, strRecName, ViewModel.PrintDataSpeedTypeMonitor, recPrinterPara.AnySpeedActive);
                                }
                                // Image data is held back until that header has been printed; the
                                // amount sent is the difference between printTotalSampleCount and
                                // sendTotalSampleCount.
                                if (!mfgRecStartFlg && ViewModel.MainControl.BuiltInPrinter.Status == RAPrinter.PrinterFuncStatus.Recording)
                                {
                                    PrintYTChartSendImage2Printer((int)(printTotalSampleCount - sendTotalSampleCount), recPrinterPara.SamplingTime.GetPrintScale());
                                }
                            }
                        }
                        else
                        {
                            // Button and external recordings send image data on every call while
                            // the printer is recording.
                            if (ViewModel.MainControl.BuiltInPrinter.Status == RAPrinter.PrinterFuncStatus.Recording)
                            {
                                PrintYTChartSendImage2Printer((int)(printTotalSampleCount - sendTotalSampleCount), recPrinterPara.SamplingTime.GetPrintScale());
                            }
                        }
                    }

                }

                //MFG印字完了が成立時記録停止へ移行する
                if (recStopFlg)
                {
                    // An MFG stop request is applied only in the MFG recording state; Closing0
                    // marks the start of the stop sequence.
                    if (mtrPrintStatus == PenRecStatus.RecoedingMFG)
                    {
                        recStopFlg = false;
                        ViewModel.PrintStatus = ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTRecordPrintStopChecking;
                        mtrPrintStatus = PenRecStatus.Closing0;
                    }
                }
                //EXT印字完了が成立時記録停止へ移行する
                if (extStopFlg)
                {
                    // An external stop is applied only during monitor printing on a recording
                    // printer; otherwise extStopFlg stays set for a later call.
                    if ((ViewModel.PrintStatus == ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTScrollMonitorPrinting)
                        && (prtStatus == RAPrinter.PrinterFuncStatus.Recording))
                    {
                        extStopFlg = false;
                        ViewModel.PrintStatus = ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTMonitorPrintStopChecking;
                        mtrPrintStatus = PenRecStatus.Closing0;
                    }
                }
                // Any stop-checking print status moves a state below Closing1 to Closing1, but
                // only while the printer snapshot is recording.
                if ((ViewModel.PrintStatus == ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTMonitorPrintStopChecking) ||
                    (ViewModel.PrintStatus == ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTRecordPrintStopChecking))
                {
                    if (mtrPrintStatus < PenRecStatus.Closing1)
                    {
                        if (prtStatus == RAPrinter.PrinterFuncStatus.Recording)
                        {
                            mtrPrintStatus = PenRecStatus.Closing1;
                        }
                    }
                }
                //記録停止シーケンス開始
                if (((int)mtrPrintStatus >= (int)PenRecStatus.RecordStartBtn) && 
                    ((int)mtrPrintStatus <= (int)PenRecStatus.Closing3) && 
                    ViewModel.PrinterErrorDialogOpened)
                {
                    // An error dialog during any state from RecordStartBtn to Closing3 (by
                    // PenRecStatus order) abandons printing: counters are cleared, the stop status
                    // follows preMtrPrintStatus, STOP is sent only if the printer was recording,
                    // and the state goes to Closing4.
                    printTotalSampleCount = 0;
                    sendTotalSampleCount = 0;
                    if ((preMtrPrintStatus == PenRecStatus.RecoedingMFG) || (preMtrPrintStatus == PenRecStatus.RecoedStartMFG))
                    {
                        ViewModel.PrintStatus = ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTRecordPrintStopChecking;
                    }
                    else
                    {
                        ViewModel.PrintStatus = ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTMonitorPrintStopChecking;
                    }
                    if (prtStatus == RAPrinter.PrinterFuncStatus.Recording)
                    {
                        _ = Task.Run(async () =>
                        {
                            if (ViewModel.Doring_UICommandPrintControl_PENREC)
                            {
                                ViewModel.Doring_UICommandPrintControl_PENREC = false;
                            }
                            else
                            {
                                ComRACentral.CmdResult eCode = await ViewModel.MainControl.ComRACentral.SendCmdRetRetry(
                                    ComRACentral.CommandCode.E11, "3,STOP", Constant.TIMEOUT_RA3100_REC_STOP, 9, Constant.Interval_RA3100_REC_STOP);
                                if (eCode.Ret != ComRACentral.CmdResult.Result.ACK)
                                {
                                    ViewModel.PrintStatus = ViewModels.MainPageViewModel.PrintKeyStatusEnum.Waiting;
                                    mtrPrintStatus = PenRecStatus.Waiting;
                                    return;
                                }
                            }
                        }).ConfigureAwait(false);
                    }
                    mtrPrintStatus = PenRecStatus.Closing4;
                    ViewModel.PrinterErrorDialogOpened = false;
                }
                // Closing1 to Closing3 can all advance within one call, since each check sees the
                // state set by the one before it.
                if (mtrPrintStatus == PenRecStatus.Closing1)
                {
                    ViewModel.UpdatePrintLED((int)UpdatePrintLEDColor.ON_BLINK);//モニタLED 点滅表示
                    mtrPrintStatus = PenRecStatus.Closing2;
                }
                if (mtrPrintStatus == PenRecStatus.Closing2)
                {
                    if (ViewModel.MainControl.BuiltInPrinter.Status == RAPrinter.PrinterFuncStatus.Recording)
                    {
                        // Remaining image data is flushed in chunks of at most 2000 samples; for
                        // 4500 remaining, the calls send 2000, 2000 and 500. The loop depends on
                        // each send raising sendTotalSampleCount, and the state stays Closing2
                        // while the printer is not recording.
                        int remainSamples = (int)(printTotalSampleCount - sendTotalSampleCount);
                        while (remainSamples > 0)
                        {
                            if (remainSamples > 2000)
                            {
                                PrintYTChartSendImage2Printer(2000, recPrinterPara.SamplingTime.GetPrintScale());//送りコマンド2000ミニ送り
                            }
                            else
                            {
                                PrintYTChartSendImage2Printer(remainSamples, recPrinterPara.SamplingTime.GetPrintScale());//送りコマンド残り送り分
                            }
                            remainSamples = (int)(printTotalSampleCount - sendTotalSampleCount);
                        }
                        if (remainSamples <= 0)
                        {
                            mtrPrintStatus = PenRecStatus.Closing3;
                        }
                    }
                }
                if (mtrPrintStatus == PenRecStatus.Closing3)
                {
                    // Closing3 waits until the built-in printer's SendDataCount reaches 0 before
                    // stopping it.
                    if (ViewModel.MainControl.BuiltInPrinter.SendDataCount == 0)
                    {
                        ViewModel.PrintYTStopMonitor(ViewModel.SheetSetting);
                        // Only a monitor stop sends PENREC STOP with the stop type; a record stop
                        // sends no command here.
                        switch (ViewModel.PrintStatus)
                        {
                            case ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTMonitorPrintStopChecking:
                                {
                                    if (ViewModel.Doring_UICommandPrintControl_PENREC) //ドアリング動作
                                    {
                                        ViewModel.Doring_UICommandPrintControl_PENREC = false;
                                    }
                                    else
                                    {
                                        _ = ViewModel.MainControl.ComRACentral.SendCmdRetRetry(
                                            ComRACentral.CommandCode.E11, 
                                            "3,PENREC STOP " + ViewModel.PenrecStopType.ToString(), 
                                            60000, 
                                            9, 
                                            100);
                                    }
                                }
                                break;
                            case ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTRecordPrintStopChecking:
                            default:
                                break;
                        }
                        printTotalSampleCount = 0;
                        sendTotalSampleCount = 0;
                        mtrPrintStatus = PenRecStatus.Closing4;
                    }
                }
                if (mtrPrintStatus == PenRecStatus.Closing4)
                {
                    if ((ViewModel.PrintStatus == ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTMonitorPrintStopChecking) ||
                        (ViewModel.PrintStatus == ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTRecordPrintStopChecking))
                    {
                        // Closing4 finishes only once the printer status snapshot reads
                        // DeviceFound; until then the state stays Closing4 across calls.
                        if (prtStatus == RAPrinter.PrinterFuncStatus.DeviceFound)
                        {
                            // YTRecordClosedEvent is raised for a record stop and cleared for a
                            // monitor stop.
                            if (ViewModel.PrintStatus == ViewModels.MainPageViewModel.PrintKeyStatusEnum.YTRecordPrintStopChecking)
                            {
                                ViewModel.YTRecordClosedEvent = true;
                            }
                            else
                            {
                                ViewModel.YTRecordClosedEvent = false;
                            }
                            ViewModel.PrintStatus = ViewModels.MainPageViewModel.PrintKeyStatusEnum.Waiting;
                            mtrPrintStatus = PenRecStatus.Waiting;
                            ViewModel.UpdatePrintLED((int)UpdatePrintLEDColor.ON_NORMAL);//モニタLED  通常色表示
                            ViewModel.PrinterErrorDialogOpened = false;
                        }
                    }
                }
            }
            // penPt takes the sw time at which the printer moved from DeviceFound to Recording
            // between two calls; prePrtStatus is updated on each call that passes the buffer
            // check, including calls that skip printing for a speed change.
            if((prePrtStatus == RAPrinter.PrinterFuncStatus.DeviceFound)&&(prtStatus == RAPrinter.PrinterFuncStatus.Recording))
            {
                penPt = sw.ElapsedMilliseconds;
            }
            prePrtStatus = prtStatus;
        }
    }
}
