namespace Omniace.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using Omniace.Modules;
    using Omniace.Models;
    using System.Diagnostics;
    using Windows.Storage;
    using Windows.Foundation;
    using System.Threading;
    using Windows.ApplicationModel.Background;
    using Windows.UI.Core;
    using System.Runtime.InteropServices.WindowsRuntime;
    using Windows.Storage.Streams;
    using Prism.Windows.Mvvm;
    using Windows.UI.Input.Inking;
    using Windows.System;
    using Windows.UI.Input.Inking.Core;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Documents;
    using Windows.UI.Xaml.Media;
    using Windows.UI.Xaml.Shapes;
    using System.Timers;

    public partial class MainPageViewModel : ViewModelBase
    {
        private async void PrinterRecordDataPreReadTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Once StopPrtPreReadTimer has set this flag, later timer ticks do nothing
                // whatever the status is.
                if (this.PrinterRecordDataPreReadTimer_Stop)
                    return;

                // Status drives the tick. WaitingRead starts a read pass. Reading or
                // StopingProcessing stops the timer and moves to StopingRead. StopingRead only
                // stops the timer.
                if (this.PrtPreReadStatus == RecodDataPreReadStatus.WaitingRead)
                {//読み込み実行処理へ
                    PrtPreReadStatus = RecodDataPreReadStatus.Reading;

                    //ほしいデータ量
                    var s = ((long)this.PrtForwardTimeRate * prtDataSize) + PrinterRecordYTReadSize;

                    // The sequence number in the file is compared with the in-memory sequence. A
                    // mismatch aborts through the catch, which leaves the status as StopedRead.
                    var seq = await MainControl.RA3100.GetRecordDataSequenceFromSequenceFilePath(MainControl.RA3100.RecordDataFolderName + @"\" + MainControl.RA3100.MemRecordData1, DeviceAccessMode.KingOfPrtUp);
                    if (seq != MainControl.RA3100.RecordDataSequence)
                        throw new Exception("データ取得に失敗しました。");

                    // One read of twice PrtForwardTimeRate samples is made before waiting. Inside
                    // the loop nothing reads, so progress towards the target depends on other
                    // readers.
                    PrinterRecordDataRead(PrinterRecordDataBuffer, 0, this.PrtForwardTimeRate * 2);

                    // The stop request is cleared only after the first read. A request that came
                    // in while the sequence check was awaited is therefore dropped.
                    ReqPrtPreReadStop = false;

                    while (true)
                    {
                        if (ReqPrtPreReadStop)
                            break;

                        if (s <= this.PrinterRecordYTReadSize)
                            break;

                        // Polls every 200 ms and does not block the timer thread.
                        await Task.Delay(200);
                    }

                    //ここにきたということは中断されたか、終端にきてしまったか
                }
                else if (this.PrtPreReadStatus == RecodDataPreReadStatus.Reading
                    || this.PrtPreReadStatus == RecodDataPreReadStatus.StopingProcessing)
                {//中断コマンド待ち
                    this.PrinterRecordDataPreReadTimer.Stop();
                    PrtPreReadStatus = RecodDataPreReadStatus.StopingRead;
                }
                else if (this.PrtPreReadStatus == RecodDataPreReadStatus.StopingRead)
                {//中断コマンド受け取って中断してた

                    this.PrinterRecordDataPreReadTimer.Stop();

                }
            }
            catch (Exception ex)
            {
                // Any failure, including a sequence mismatch, ends in StopedRead with the stop
                // request cleared, so StopPrtPreReadTimer then treats it as idle.
                PrtPreReadStatus = RecodDataPreReadStatus.StopedRead;
                ReqPrtPreReadStop = false;
                return;
            }
        }
        private async void SSDRecordDataPreReadTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (this.SSDRecordDataPreReadTimer_Stop)
                    return;

                if (this.SsdPreReadStatus == RecodDataPreReadStatus.WaitingRead)
                {//読み込み実行処理へ

                    SsdPreReadStatus = RecodDataPreReadStatus.Reading;

                    //ほしいデータ量
                    var s = (long)(this.SsdForwardTimeRate * (1 / 31.2f) * (SelectedDivSecData / 250f) * ssdDataSize) + SSDRecordYTReadSize;

                    var seq = await MainControl.RA3100.GetRecordDataSequenceFromSequenceFilePath(MainControl.RA3100.RecordDataFolderName + @"\" + MainControl.RA3100.SSDRecordData, DeviceAccessMode.King);
                    // While replay is off, an unchanged sequence is treated as a failure.
                    if (!this.SaiseiBtnChecked && seq == MainControl.RA3100.RecordDataSequence)
                        throw new Exception("データ取得に失敗しました。");

                    // The same rate expression gives the samples taken per read. Example: rate
                    // 1000 and divsec 250 give 1000 / 31.2 * 1, about 32.05, so 32. The value is
                    // held between 1 and 10000.
                    var readSize = (int)(this.SsdForwardTimeRate * (1 / 31.2f) * (SelectedDivSecData / 250f));
                    if (readSize == 0)
                        readSize = 1;
                    else if (readSize > 10000)
                        readSize = 10000;


                    //現在のシーケンスと、データファイルのシーケンスが違っていたら最初にいったん読む。
                    if (seq != MainControl.RA3100.RecordDataSequence)
                    {
                        SSDRecordDataRead(SSDRecordDataBuffer, 0, readSize, false);
                    }

                    //データバッファの大きさによって、Index位置の調整があるからここで再取得
                    seq = await MainControl.RA3100.GetRecordDataSequenceFromSequenceFilePath(MainControl.RA3100.RecordDataFolderName + @"\" + MainControl.RA3100.SSDRecordData, DeviceAccessMode.King);
                    if (seq != MainControl.RA3100.RecordDataSequence)
                        throw new Exception("データ取得に失敗しました。");

                    ReqSsdPreReadStop = false;


                    // Frame mode is used whenever replay is off. In that mode each read returns
                    // the newest samples and the catch-up block below is skipped.
                    var framemode = false;
                    if (!this.SaiseiBtnChecked)
                        framemode = true;

                    while (true)
                    {
                        if (ReqSsdPreReadStop)
                            break;

                        if (s <= SSDRecordYTReadSize)
                            break;

                        await Task.Delay(200);

                        //読み込み
                        SSDRecordDataRead(SSDRecordDataBuffer, 0, readSize, framemode);

                        //下でシーケンス比較するからここで読んでみる
                        participationTask = UpdateRecordDataSyncForPreReadAsync();
                        // This blocks on the result inside the async handler and holds the thread
                        // until the file has been read.
                        recordDataSequence = MainControl.RA3100.GetRecordDataSequenceFromSequenceFilePath(MainControl.RA3100.RecordDataFolderName + @"\" + MainControl.RA3100.SSDRecordData, DeviceAccessMode.King).Result;

                        await Task.Run(() =>
                        {
                            if (framemode)
                                return;

                            if (recordDataSequence != MainControl.RA3100.RecordDataSequence)
                            {
                                // When the consumed total is still smaller than the buffer, the
                                // ring has not wrapped, and the read index is simply reset to
                                // zero.
                                if (SSDRecordYTReadSize < SSDRecordDataBuffer.Length)
                                {
                                    ssdRecReadIndex = 0;
                                }
                                else
                                {
                                    // The retry budget of 3000 is spent in 200 ms steps, about 15
                                    // passes. Each pass sets the read index from the sequence
                                    // difference times ssdDataSize and then reads again.
                                    var retryCnt = 3000;
                                    while (true)
                                    {
                                        if (ReqSsdPreReadStop)
                                            break;

                                        //シーケンスは大きくなるたびに１儲けるので、あまについた数：３０秒おきに読むだけで、おくり続けるならわざわざホールドかける必要ない気がしてきた。。。

                                        ssdRecReadIndex = (int)((recordDataSequence - MainControl.RA3100.RecordDataSequence) * ssdDataSize);
                                        SSDRecordDataRead(SSDRecordDataBuffer, 0, readSize, framemode);

                                        if (retryCnt <= 0)
                                            break;

                                        retryCnt -= 200;
                                        Task.Delay(200).Wait();
                                    }
                                }
                            }
                        });

                        // Waiting here blocks until the sync update started at the top of this
                        // pass has finished, before the next pass begins.
                        participationTask.Wait();

                        Debug.WriteLine("preRead");
                    }
                    // A normal exit from the loop, by stop request or by reaching the target,
                    // leaves StopedRead. The printer handler does not set this on a normal exit.
                    SsdPreReadStatus = RecodDataPreReadStatus.StopedRead;
                    //ここにきたということは中断されたか、終端にきてしまったか
                }
                else if (this.SsdPreReadStatus == RecodDataPreReadStatus.Reading
                    || this.SsdPreReadStatus == RecodDataPreReadStatus.StopingProcessing)
                {//中断コマンド待ち
                    this.SSDRecordDataPreReadTimer.Stop();
                    SsdPreReadStatus = RecodDataPreReadStatus.StopingRead;
                }
                else if (this.SsdPreReadStatus == RecodDataPreReadStatus.StopingRead)
                {//中断コマンド受け取って中断してた
                    this.SSDRecordDataPreReadTimer.Stop();
                }
            }
            catch (Exception ex)
            {
                SsdPreReadStatus = RecodDataPreReadStatus.StopedRead;
                ReqSsdPreReadStop = false;
                return;
            }
        }

        /// <summary>
        /// 測定状態モードによるDisplayStatusRecordの表示の更新を行います。
        /// </summary>
        private void UpdateGUIDisplayStatusRecord()
        {
            switch (MeasureState)
            {
                case MeasureStateEnum.Monitor:
                    // 非表示
                    this.GUIDisplayStatusRecord = false;
                    break;
                case MeasureStateEnum.Record:
                    // 表示
                    this.GUIDisplayStatusRecord = true;
                    break;
            }
        }

        public async Task RA3100Status_RecordStadbyEvent(object sender, EventArgs e)
        {
            MainControl.SettingPrinterChannel = false;
            MainControl.SettingSsdChannel = false;

            switch (MeasureState)
            {
                case MeasureStateEnum.Record:
                    await this.UpdateMainValue();
                    break;
                default:
                    break;
            }
        }
    }
}
