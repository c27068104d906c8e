/*
 * Draws the replay Y-T chart for one of three record kinds (printer, SSD storage and memory),
 * whose files sit under the replay record folder. ChartYT_Replay_Draw first refreshes the
 * thumbnail counts and swaps the saved zoom matrices when the record kind changes. While a rebuild
 * is pending and no reduction is running, it either asks the kind's point reader for a window of
 * raw samples or starts a background reduction. The reduction loads the window through the kind's
 * data object, and ReducedYTWaveForSaisei folds every viewDisplayYDen samples into one min/max
 * point in the chart buffer. The caller and the reduction share pos, reduceCnt, the display sizes
 * and the reducing and cancelReducing flags. After that, the next frame is built off the UI thread
 * and the canvas is invalidated on the dispatcher.
 */
#pragma warning disable 1591

namespace Omniace.UserControls
{
  using ICSharpCode.SharpZipLib.Core;
  using ICSharpCode.SharpZipLib.Zip;
  using System;
  using System.Diagnostics;
  using System.Linq;
  using System.Numerics;
  using System.Threading.Tasks;
  using Windows.Foundation;
  using Windows.UI;
  using Windows.UI.Core;
  using Windows.UI.Input;
  using Windows.UI.Xaml;
  using Windows.UI.Xaml.Controls;
  using Windows.UI.Xaml.Media;
  using Windows.UI.Xaml.Media.Imaging;
  using Windows.UI.Xaml.Navigation;
  using Omniace.Modules;
  using Omniace.Models;
  using Omniace.ViewModels;
  using static Omniace.Models.RA3100RecordParameter;
  using static Omniace.Models.RecordData;

  public sealed partial class UctlYt : UserControl
  {

    /// <summary>
    /// プリンタレコードクラス
    /// </summary>
    private MainPageViewModel.RecDataPointRead prtRecPointDataReadReplay;
    /// <summary>
    /// SSDレコードクラス
    /// </summary>
    private MainPageViewModel.RecDataPointRead ssdRecPointDataReadReplay;
    /// <summary>
    /// メモリレコードクラス
    /// </summary>
    private MainPageViewModel.RecDataPointRead memRecPointDataReadReplay;
    /// <summary>
    /// 前回のレコードの種類
    /// </summary>
    private MainPageViewModel.RecordType preRecordType;
    /// <summary>
    /// マニュアルモード更新フラグ
    /// </summary>
    private bool manualModeUpdateFlg = false;
    /// <summary>
    /// ポーズ状態
    /// </summary>
    private bool pauseStatus = false;
    /// <summary>
    /// 直近のレコードの種類
    /// </summary>
    private MainPageViewModel.RecordType currentRecType;
    #region 縮小データパラメータ ----------------------------------------

    #endregion

    /// <summary>
    /// Y-Tチャートの描画を行います。
    /// </summary>
    private void ChartYT_Replay_Draw()
    {
      // Parameters and statuses are read once, at the start, from the replay device model. The
      // per-sample byte sizes taken here decide both the direct read requests and the layout of
      // the reduction below.
      PrinterRecordParameter prtRecParam = ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.PrinterRecordParameter;
      SSDRecordParameter ssdRecParam = ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter;
      MemRecordParameter memRecParam = ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter;

        _ = ViewModel.MainControl.RA3100ForSaisei.RA3100Status;
      PrinterRecordStatus prtStatus = ViewModel.MainControl.RA3100ForSaisei.RA3100Status.PrinterRecordStatus;
      SSDRecordStatus ssdStatus = ViewModel.MainControl.RA3100ForSaisei.RA3100Status.SSDRecordStatus;
      MemoryRecordStatus memStatus = ViewModel.MainControl.RA3100ForSaisei.RA3100Status.MemoryRecordStatus;
      bool isPauseChecked = this.ViewModel.PauseChecked;
      MainPageViewModel.RecordType recordType = this.ViewModel.SelectedRecordType;
      RA3100MemStatus memBlockStatus = ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus;
      int prtdataSize = prtStatus.OneSampleDataSize;
      int ssddataSize = ssdStatus.OneSampleDataSize;
      int memdataSize = memStatus.OneSampleDataSize;

      // An active record shows its last sample index (count - 1) as both the whole and the current
      // thumbnail position, and an inactive one shows 0. For example, 500 stored samples give 499.
      if (ssdRecParam.RecordActive != 0)
      {
        ViewModel.ThumbnailSSDWholeSamplingCount = ViewModel.MainControl.RA3100ForSaisei.StorageSampleCount - 1;
        ViewModel.ThumbnailSSDCurrentSamplingCount = ViewModel.MainControl.RA3100ForSaisei.StorageSampleCount - 1;
      }
      else
      {
        ViewModel.ThumbnailSSDWholeSamplingCount = 0;
        ViewModel.ThumbnailSSDCurrentSamplingCount = 0;
      }
      if (prtRecParam.RecordActive != 0)
      {
        ViewModel.ThumbnailPrtWholeSamplingCount = ViewModel.MainControl.RA3100ForSaisei.PrinterSampleCount - 1;
        ViewModel.ThumbnailPrtCurrentSamplingCount = ViewModel.MainControl.RA3100ForSaisei.PrinterSampleCount - 1;
      }
      else
      {
        ViewModel.ThumbnailPrtWholeSamplingCount = 0;
        ViewModel.ThumbnailPrtCurrentSamplingCount = 0;
      }
      // 記録開始日時を取得
      RecordStartDateTimeReplay = ViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.GetStartDateTimeClass();
      dateTimeOffsetSamplePoints = 0;
      // Only a memory record shown on a date axis with a block selected shifts the date origin.
      // MemoryBlockViewNo is 1-based and 0 means no block. The block's first shown sample is its
      // trigger point minus its pre-trigger length, so trigger 12000 and pre-trigger 2000 give an
      // offset of 10000 samples.
      if (this.ViewModel.SelectedRecordType == MainPageViewModel.RecordType.Memory
        && this.ViewModel.YTXAxisNotation == MainPageViewModel.XAxisNotationEnum.Date
        && this.ViewModel.MemoryBlockViewNo > 0)
      {
        var memBlock = memBlockStatus.MemoryRecordBlocks[this.ViewModel.MemoryBlockViewNo - 1];
        dateTimeOffsetSamplePoints = memBlock.TriggerPointFromRecordStart - memBlock.PreTriggerBlockSize;
      }
      // When the record kind changes, the zoom of the kind being left is kept only if the X rate
      // index is 6. Otherwise its saved matrices are reset to identity, so going back to that kind
      // starts unzoomed.
      if (this.preRecordType != this.currentRecType)
      {
        if (ViewModel.DisplayRateX_Index == 6)
        {
          switch (this.preRecordType)
          {
            case MainPageViewModel.RecordType.Printer:
              prtCurrentMxReplay = currentMx;
              prtPreMxReplay = preMx;
              break;
            case MainPageViewModel.RecordType.SSD:
              ssdCurrentMxReplay = currentMx;
              ssdPreMxReplay = preMx;
              break;
            case MainPageViewModel.RecordType.Memory:
              memCurrentMxReplay = currentMx;
              memPreMxReplay = preMx;
              break;
          }
        }
        else
        {
          switch (this.preRecordType)
          {
            case MainPageViewModel.RecordType.Printer:
              prtCurrentMxReplay = Matrix3x2.CreateScale(1.0f);
              prtPreMxReplay = Matrix3x2.CreateScale(1.0f);
              break;
            case MainPageViewModel.RecordType.SSD:
              ssdCurrentMxReplay = Matrix3x2.CreateScale(1.0f);
              ssdPreMxReplay = Matrix3x2.CreateScale(1.0f);
              break;
            case MainPageViewModel.RecordType.Memory:
              memCurrentMxReplay = Matrix3x2.CreateScale(1.0f);
              memPreMxReplay = Matrix3x2.CreateScale(1.0f);
              break;
          }
        }

        // The chart is then reinitialised at rate index 6 through RequestInitReplayTYChart(1, 1),
        // and the saved matrices of the newly selected kind become the live ones.
        this.pauseDrawInitFlg = true;
        this.ViewModel.DisplayRateX_Index = 6;
        RequestInitReplayTYChart(1, 1);

        switch (this.currentRecType)
        {
          case MainPageViewModel.RecordType.Printer:
            currentMx = prtCurrentMxReplay;
            preMx = prtPreMxReplay;
            break;
          case MainPageViewModel.RecordType.SSD:
            currentMx = ssdCurrentMxReplay;
            preMx = ssdPreMxReplay;
            break;
          case MainPageViewModel.RecordType.Memory:
            currentMx = memCurrentMxReplay;
            preMx = memPreMxReplay;
            break;
        }
        // Setting pauseDrawInitFlgReplay makes the block below rebuild the chart data. Copying
        // reducing into cancelReducing tells a reduction still running for the old kind to stop
        // after its next reduced point.
        this.CursorManagerReplay.SetRecordType(this.currentRecType, this.ViewModel.PauseChecked);
        this.pauseDrawInitFlgReplay = true;
        this.cancelReducing = this.reducing;
      }
      // フッター縮小により、縮小波形を拡大する
      ViewModel.FooterThumbnailforSaisei.BorderScaleMatrix = this.moveMx * this.preMx * this.currentMx;
      //==================================================
      // Y-Tグラフデータの生成要求
      //==================================================
      // 一時停止時
      if (pauseDrawInitFlgReplay && !reducing)
      {
        // This block runs only when a rebuild is pending and no reduction task holds the shared
        // state. Every request field is cleared first, so a kind whose record is inactive or whose
        // reader is null leaves sampleSize at 0 and starts no reduction.
        pauseStatus = true;
        this.pauseDrawInitFlgReplay = false;
        startPoint = 0;
        futureLength = 0;
        sampleSize = 0;
        folderPath = String.Empty;
        fileHeader = String.Empty;
        reduceYTData = prtYTData;
        fileNum = 0;
        viewPos = 0;
        wholeSampleCount = 0;
        blockNo = 0;
        switch (this.ViewModel.SelectedRecordType)
        {
          case MainPageViewModel.RecordType.Printer:
            if (prtRecParam.RecordActive != 0 && prtRecPointDataReadReplay != null)
            {
              // The window ends at the view position (inclusive) and holds at most YTChartHztPoint
              // + 1 samples. A position below the window width, such as 50, reads from 0 with
              // length 51. A larger position P reads from P - YTChartHztPoint.
              if (prtViewSamplePosReplay < Constant.YTChartHztPoint)
              {
                //ウィンドウ表示(去)-先頭から表示
                startPoint = 0;
                futureLength = (ulong)(prtViewSamplePosReplay + 1);
              }
              else
              {
                //ウィンドウ表示(通常)
                startPoint = (ulong)prtViewSamplePosReplay - (ulong)Constant.YTChartHztPoint;
                futureLength = (ulong)Constant.YTChartHztPoint + 1;
              }
              //表示位置の更新
              long viewSamplePos = prtViewSamplePosReplay;
              long wholeSamplingCount = ViewModel.ThumbnailPrtWholeSamplingCount;
              // At a 1:1 X rate with no pending denominator of 2 or more, the reader fetches raw
              // samples directly. A false return re-arms the rebuild so that the next call tries
              // again.
              if(this.ViewModel.DisplayRateX_Den == 1 && nextInitReplayYTChartDen < 2)
              {
                var ret = prtRecPointDataReadReplay.Request(startPoint, futureLength, ViewModel.MainControl.RA3100ForSaisei.RecordDataFolderName + "\\Printer", "P",
                  prtStatus.RecordFileTotalNum,
                  prtdataSize,
                  MainPageViewModel.RecDataPointRead.DataTypeEnum.PP, -1);
                if (!ret) pauseDrawInitFlgReplay = true;
              }
              else
              {
                // Otherwise the request is staged for reduction. Printer samples are already in
                // min/max (PP) form, so the display sample size equals the stored one and the
                // event word is written back.
                this.displayStartPoint = startPoint;
                this.displaySampleSize = prtdataSize;
                this.originalSampleSize = prtdataSize;
                this.displayDataType = SampleDataType.PP;
                sampleSize = prtdataSize;
                folderPath = ViewModel.MainControl.RA3100ForSaisei.RecordDataFolderName + "\\Printer";
                fileHeader = "P";
                reduceYTData = prtYTData;
                fileNum = prtStatus.RecordFileTotalNum;
                viewPos = prtViewSamplePosReplay;
                this.viewReplayYTCHart = prtReplayYTChart;
                wholeSampleCount = ViewModel.ThumbnailPrtWholeSamplingCountSaisei + 1;
                this.reduceDataStatusEnable = true;
              }
            }
            break;
          case MainPageViewModel.RecordType.SSD:
            if (ssdRecParam.RecordActive != 0 && ssdRecPointDataReadReplay != null)
            {
              // Same window rule as in the printer case.
              if (ssdViewSamplePosReplay < Constant.YTChartHztPoint)
              {
                //ウィンドウ表示(去)-先頭から表示
                startPoint = 0;
                futureLength = (ulong)(ssdViewSamplePosReplay + 1);
              }
              else
              {
                //ウィンドウ表示(通常)
                startPoint = (ulong)ssdViewSamplePosReplay - (ulong)Constant.YTChartHztPoint;
                futureLength = (ulong)Constant.YTChartHztPoint + 1;
              }
              //表示位置の更新
              long viewSamplePos = ssdViewSamplePosReplay;
              long wholeSamplingCount = ViewModel.ThumbnailSSDWholeSamplingCount;
              if (this.ViewModel.DisplayRateX_Den == 1 && nextInitReplayYTChartDen < 2)
              {
                var ret = ssdRecPointDataReadReplay.Request(startPoint, futureLength, ViewModel.MainControl.RA3100ForSaisei.RecordDataFolderName + "\\Storage", "S",
                  ssdStatus.RecordFileTotalNum,
                  ssddataSize, (MainPageViewModel.RecDataPointRead.DataTypeEnum)ssdRecParam.DataType, -1);
                if (!ret) pauseDrawInitFlgReplay = true;
              }
              else
              {
                this.displayStartPoint = startPoint;
                // A Normal storage sample holds one value per channel plus a 2-byte event word at
                // its end. The reduced form stores a min and a max for each value, so the data
                // part doubles: a 10-byte sample becomes (10 - 2) * 2 + 2 = 18 bytes.
                if (ssdRecParam.DataType == SampleDataType.Normal)
                  this.displaySampleSize = (ssddataSize - 2) * 2 + 2;
                else
                  this.displaySampleSize = ssddataSize;
                this.originalSampleSize = ssddataSize;
                this.displayDataType = ssdRecParam.DataType;
                sampleSize = ssddataSize;
                folderPath = ViewModel.MainControl.RA3100ForSaisei.RecordDataFolderName + "\\Storage";
                fileHeader = "S";
                reduceYTData = ssdYTData;
                fileNum = ssdStatus.RecordFileTotalNum;
                viewPos = ssdViewSamplePosReplay;
                this.viewReplayYTCHart = ssdReplayYTChart;
                wholeSampleCount = ViewModel.ThumbnailSSDWholeSamplingCountSaisei + 1;
                this.reduceDataStatusEnable = true;
              }
            }
            break;
          case MainPageViewModel.RecordType.Memory:
            if (memRecParam.RecordActive != 0 && memRecPointDataReadReplay != null)
            {
              if (memViewSamplePosReplay < Constant.YTChartHztPoint)
              {
                //ウィンドウ表示(去)-先頭から表示
                startPoint = 0;
                futureLength = (ulong)(memViewSamplePosReplay + 1);
              }
              else
              {
                //ウィンドウ表示(通常)
                startPoint = (ulong)memViewSamplePosReplay - (ulong)Constant.YTChartHztPoint;
                futureLength = (ulong)Constant.YTChartHztPoint + 1;
              }
              //表示位置の更新
              long viewSamplePos = memViewSamplePosReplay;
              long wholeSamplingCount = ViewModel.ThumbnailMemWholeSamplingCount;
              //表示ブロック番号
              blockNo = ViewModel.MemoryBlockViewNo + ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.StartBlockNo;
              if (blockNo > ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.BlockNum)
                blockNo = blockNo - ViewModel.MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.BlockNum;
              if (this.ViewModel.DisplayRateX_Den == 1 && nextInitReplayYTChartDen < 2)
              {
                var ret = memRecPointDataReadReplay.Request(startPoint, futureLength, ViewModel.MainControl.RA3100ForSaisei.RecordDataFolderName + "\\Memory", "M",
                  1, memdataSize,
                  MainPageViewModel.RecDataPointRead.DataTypeEnum.Normar, blockNo, true, 0, -1);
                if (!ret) pauseDrawInitFlgReplay = true;
              }
              else
              {
                this.displayStartPoint = startPoint;
                // Memory data is always reduced as Normal samples and the whole sample size is
                // doubled. No event word is written back, because reduceDataStatusEnable is false.
                this.displaySampleSize = memdataSize * 2;
                this.originalSampleSize = memdataSize;
                this.displayDataType = SampleDataType.Normal;
                sampleSize = memdataSize;
                folderPath = ViewModel.MainControl.RA3100ForSaisei.RecordDataFolderName + "\\Memory";
                fileHeader = "M";
                reduceYTData = memYTData;
                // On the reduction path the block number takes the file-number argument of
                // RequestData, which also receives blockNo as its last argument.
                fileNum = blockNo;
                viewPos = memViewSamplePosReplay;
                this.viewReplayYTCHart = memReplayYTChart;
                wholeSampleCount = ViewModel.ThumbnailMemWholeSamplingCountSaisei;
                this.reduceDataStatusEnable = false;
              }
            }
            break;
        }
        if (reduceYTData != null)
        {
          // A reduction starts when a pending or current X denominator calls for it or
          // nextInitReplayYTChartNum is set, and only if a kind staged a non-zero sample size.
          if (nextInitReplayYTChartDen > 0 || this.ViewModel.DisplayRateX_Den > 1 || nextInitReplayYTChartNum > 0)
          {
            //=====================================
            //縮小処理
            //=====================================
            if (sampleSize > 0)
            {
              // reducing is set before the task starts, so later calls skip the rebuild block
              // until the task clears it. The task is not awaited, and its results reach the chart
              // only through shared fields.
              this.pauseDrawInitFlgReplay = false;
              this.reducing = true;
              Task.Run(async () =>
              {
                try
                {
                  // dt times the reduction, both for the debug output and for the estimate that
                  // sets nextInitReplayYTChartNum.
                  DateTime dt = DateTime.Now;
                  // Reads are done in pages of one read buffer (ReadData) of samples, and read_pos
                  // is the byte offset of startPoint within its page. For example, with a page size
                  // of 1000, startPoint 2500 gives page 2, page start 2000, and an offset of
                  // 500*sampleSize.
                  int pageSampleSize = LargeDataReadFromRecordData.ReadData.Length / sampleSize;
                  int firstPageNo = (int)Math.Floor((double)startPoint / (double)pageSampleSize);
                  ulong pStPoint = (ulong)(pageSampleSize * firstPageNo);
                  // RequestData loads the window into LargeDataReadFromRecordData. Its
                  // RetReadLength is the number of samples the reduction walks.
                  bool successCount = await reduceYTData.RequestData(startPoint, futureLength, folderPath, fileHeader, fileNum, sampleSize, blockNo);
                  if (successCount)
                  {
                        read_pos = (int)(startPoint - pStPoint) * sampleSize;
                        // リードキャッシュから作成
                        bool result = LargeDataReadFromRecordData.RetReadLength > 0;
                        if (result)

                        {
                          pos = 0;
                          readSampleCntForReduce = 0;
                          viewDisplayYDen = 1;
                          // The reduction ratio is the pending denominator if one is set, or else
                          // the current X denominator, capped at 30. A denominator of 50 therefore
                          // reduces 30 samples into each point.
                          if (this.nextInitReplayYTChartDen > 0)
                          {
                            if (this.nextInitReplayYTChartDen <= 30)
                              this.viewDisplayYDen = nextInitReplayYTChartDen;
                            else
                              this.viewDisplayYDen = 30;
                          }
                          else
                          {
                            if (ViewModel.DisplayRateX_Den <= 30)
                              this.viewDisplayYDen = ViewModel.DisplayRateX_Den;
                            else
                              this.viewDisplayYDen = 30;
                          }
                          // リードレングスが2万以下の場合は年度更新状態で縮小処理を実施する
                          if (LargeDataReadFromRecordData.RetReadLength <= 20000)
                          {
                            // Reads of up to 20000 samples raise EnableDataCount with each reduced
                            // point, so cursors can follow the progress. Larger reads set it once,
                            // after the loop, when the reduction was not cancelled.
                            this.reducingUpdateDataCountEnable = true;
                          }
                          else
                          {
                            // 2万以上の場合はキャンセル対応のため年度更新せずにブロックサイズが超えた時に更新する
                            this.reducingUpdateDataCountEnable = false;
                          }
                          // The reduced points are written into viewReplayYTCHart.data and counted
                          // in reduceCnt, from which the used byte length and the X division
                          // follow. For example, 3000 whole samples at ratio 30 give 100
                          // divisions.
                          ReducedYTWaveForSaisei();
                          viewReplayYTCHart.data_used = this.displaySampleSize * (reduceCnt);
                          if (reduceCnt > 0 && viewDisplayYDen > 0)
                            viewReplayYTCHart.ModeView_X_Div = (int)wholeSampleCount / viewDisplayYDen;
                          else
                            viewReplayYTCHart.ModeView_X_Div = 0;
                          // 縮小ループから抜けた時にデータ更新カウントが0だった場合はここで保存データ更新する
                          if (!this.cancelReducing && reducing && reduceCnt > 0)
                          {
                            // This value equals reduceCnt. It is skipped when a change of record
                            // kind cancelled the reduction.
                            viewReplayYTCHart.EnableDataCount = viewReplayYTCHart.data_used / this.displaySampleSize;
                          }
                          reducing = false;
                          Debug.WriteLine("縮小データ生成時間：" + (DateTime.Now - dt).TotalMilliseconds + " [ms]");
                          Debug.WriteLine("総データ時間　　　：" + (viewDisplayYDen * (DateTime.Now - dt).TotalMilliseconds) + " [ms]");

                          // Converts sample positions to chart time (seconds at the replayed
                          // record's sampling interval). The window runs from viewPos

                          // to viewPos + YTChartHztPoint samples.
                          double sampling = sampleInterval_usec / 1000000.0;

                          // For example, viewPos 2000 at an interval of 1000 µs starts the chart
                          // at 2.0 s.
                          ChartStart = viewPos * sampling;
                          ChartEnd = (viewPos + Constant.YTChartHztPoint) * sampling;

                          // The span is cut into tenths, and YTCycleIndex picks the visible tenth.
                          // The re-split range runs from ten tenths before that index to ten
                          // tenths after it, so division is always twice the span.
                          var viewRange = (ChartEnd - ChartStart) / 10.0;
                          //軸移動を考慮したViewRange
                          ChartViewRangeStart = ChartStart + viewRange * YTCycleIndex;
                          ChartViewRangeEnd = ChartViewRangeStart + viewRange;
                          //再分割時のViewRange
                          var freeViewRangeStart = ChartStart + viewRange * (YTCycleIndex - 10);
                          var freeViewRangeEnd = ChartStart + viewRange * (YTCycleIndex + 10);
                          var division = freeViewRangeEnd - freeViewRangeStart;
                          // fViewPos is the number of whole hundreds in division, and eViewPos
                          // adds those hundreds back before dividing. A division of 350 gives 3
                          // and (350 + 300) / 100 = 6.
                          var fViewPos = ((int)(division / 100));
                          var eViewPos = ((int)((division + fViewPos * 100) / 100));
                          // The trigger position is counted in reduced points from the start of
                          // the re-split range, with both terms divided by the reduction ratio.
                          var fTriggerPos = ((int)(ViewModel.TriggerTime / viewDisplayYDen))
                                              - (int)Math.Floor((double)(freeViewRangeStart / viewDisplayYDen));
                          viewReplayYTCHart.fViewPos = fViewPos;
                          viewReplayYTCHart.eViewPos = eViewPos;
                          viewReplayYTCHart.fTriggerPos = fTriggerPos;
                          // The time estimate is the measured reduction time multiplied by the
                          // ratio, as in the second debug line. nextInitReplayYTChartNum becomes
                          // 10 only when none of the four conditions holds.
                          if (fViewPos < 0 || fTriggerPos < 0 || (viewDisplayYDen * (DateTime.Now - dt).TotalMilliseconds) <= 10000 || viewDisplayYDen < 100)
                            nextInitReplayYTChartNum = 0;
                          else
                            nextInitReplayYTChartNum = 10;
                        }
                        else
                        {
                          // An empty read is handled like a failure: the rebuild is re-armed and
                          // reducing is cleared, so a later call requests the data again.
                          pauseDrawInitFlgReplay = true;
                          reducing = false;
                        }
                        // This is recorded after every successful request, whether or not any
                        // samples came back.
                        lastOpenYTSpanReplay = YTSpan;
                      }
                }
                catch
                {
                  // A failed read or reduction is dropped like an empty read: the next draw
                  // requests the data again.
                  pauseDrawInitFlgReplay = true;
                  reducing = false;
                }
              });
            }
          }
        }
      }
      //==================================================
      // 描画
      //==================================================
      if (frameUpdateFlg)
      {
        // The zoom label and the thumbnail frame follow the view on the dispatcher. Rendering
        // runs off the UI thread, guarded by frameRenderStatus so only one frame is built at a time.
        this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate ()
        {
          UpdateThumbnailforSaisei();
        });
        if (!frameRenderStatus)
        {
          frameRenderStatus = true;
          Task.Run(() =>
          {
            // NextFrameReplay builds the frame from the chart data, and the canvas is invalidated
            // only when it returns true.
            if (NextFrameReplay(viewReplayYTCHart))
            {
              Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate ()
              {
                this.canvasReplay.Invalidate();
              });
            }
            // The flag is cleared after each attempt, so a call that arrives while a frame is
            // being built skips rendering instead of queueing.
            frameRenderStatus = false;
          });
        }
      }
      // Every call clears the manual mode flag, whichever path it took.
      manualModeUpdateFlg = false;
    }
    /// <summary>
    /// Folds the samples in LargeDataReadFromRecordData.ReadData into min/max points, one point per
    /// viewDisplayYDen input samples, and writes them to viewReplayYTCHart.data starting at point
    /// readDataStartCount + reduceCnt. Input samples lie originalSampleSize bytes apart, while
    /// output points lie displaySampleSize bytes apart and always use the PP layout. The running
    /// values are kept in lasts, indexed by slot and by channel number times two (min) or times two
    /// plus one (max), for 9 slots of four channels.
    /// </summary>
    private void ReducedYTWaveForSaisei()
    {
      short max = 0, min = 0;
      var data = LargeDataReadFromRecordData.ReadData;
      var lasts = new short[9, 8];
      short lasEv = 0;
      var sheet = ViewModel.SheetSettingReplay;
      // =========================================
      // 縮小データを表示バッファに格納するローカル関数
      // =========================================
      void SetReducedData2Buffer()
      {
        // Writes each shown channel's running values at its PP offset as little-endian min, then
        // max. Channel 1 of RA30_105 modules is skipped here, as in the loop, so its bytes in the
        // point are left unchanged.
        for (int i = 0; i < sheet.ChannelCount; i++)
        {
          var ch = sheet.DisplayChannels[i];
          if (ch.Type == (int)Constant.ModuleType.RA30_105 && ch.No == 1)
          {
            continue;
          }
          else
          {
            var pt = ch.No * 2;
            min = lasts[ch.SlotNo, pt];
            max = lasts[ch.SlotNo, pt + 1];
            viewReplayYTCHart.data[pos + ch.PacketPosPP] = (byte)min;
            viewReplayYTCHart.data[pos + ch.PacketPosPP + 1] = (byte)(min >> 8);
            viewReplayYTCHart.data[pos + ch.PacketPosPP + 2] = (byte)max;
            viewReplayYTCHart.data[pos + ch.PacketPosPP + 3] = (byte)(max >> 8);
          }
        }
        //event status - do not reduce
        if(reduceDataStatusEnable)
        {
          // The ORed event word fills the last two bytes of the output point only when
          // reduceDataStatusEnable is set, and the memory path turns it off.
          viewReplayYTCHart.data[pos + this.displaySampleSize - 2] = (byte)lasEv;
          viewReplayYTCHart.data[pos + this.displaySampleSize - 1] = (byte)(lasEv >> 8);
        }

        // カーソル用更新データカウントの増加
        if (this.reducingUpdateDataCountEnable)
        {
          viewReplayYTCHart.EnableDataCount++;
        }
        // The next group's pos is computed from reduceCnt, so this increment moves the output to
        // the next point.
        reduceCnt++;
      }

      // ct counts the samples in the group still open, and the check after the loop uses it to
      // find a leftover partial group.
      int ct = 0;
      readSampleCntForReduce = LargeDataReadFromRecordData.RetReadLength;
      reduceCnt = 0;
      // A group starts at an i divisible by the ratio and ends where i % ratio == ratio - 1. With
      // ratio 4 and 10 samples, samples 0-3 and 4-7 are flushed inside the loop and samples 8-9
      // after it, which gives reduceCnt 3.
      for (var i = 0; i < readSampleCntForReduce; i++)
      {
        //読込番地
        pos = (readDataStartCount + reduceCnt) * this.displaySampleSize;
        // ctが間引き比分母の倍数なら最初のサンプルを縮小バッファにコピー
        if (i % viewDisplayYDen == 0)
        {
          // The first sample of a group seeds the running values. A Normal sample gives one value,
          // stored as both min and max, except on RA30_105 channels, whose max starts at 0. A PP
          // sample supplies its min and max at its PP offset +0 and +2.
          for (int j = 0; j < sheet.ChannelCount; j++)
          {
            var ch = sheet.DisplayChannels[j];
            if (ch.Type == (int)Constant.ModuleType.RA30_105 && ch.No == 1)
            {
              continue;
            }
            else
            {
              var pt = ch.No * 2;
              if (this.displayDataType == SampleDataType.Normal)
              {
                min = BitConverter.ToInt16(data, i * this.originalSampleSize + ch.PacketPosNormal);
                if (ch.Type == (int)Constant.ModuleType.RA30_105)
                {
                  lasts[ch.SlotNo, (pt)] = min;
                  lasts[ch.SlotNo, (pt + 1)] = 0;
                }
                else
                {
                  lasts[ch.SlotNo, (pt)] = min;
                  lasts[ch.SlotNo, (pt + 1)] = min;
                }
              }
              else
              {
                min = BitConverter.ToInt16(data, i * this.originalSampleSize + ch.PacketPosPP);
                lasts[ch.SlotNo, (pt)] = min;
                max = BitConverter.ToInt16(data, i * this.originalSampleSize + ch.PacketPosPP + 2);
                lasts[ch.SlotNo, (pt + 1)] = max;
              }
            }
          }
          // 0.1.2　メモリ対応　イベントを収集する
          lasEv = BitConverter.ToInt16(data, (i + 1) * this.originalSampleSize - 2);
        }
        else
        {
          // Later samples widen the range, and analog channels keep the smaller min and the larger
          // max. On RA30_105 channels, the min slot ORs in every value, and the max slot ORs in
          // the bits where the new value differs from the OR so far, plus the stored max word for
          // PP data. For example, an OR of 0101 and a new value of 0011 give a min of 0111 and add
          // 0110 to the max.
          for (int j = 0; j < sheet.ChannelCount; j++)
          {
            var ch = sheet.DisplayChannels[j];
            if (ch.Type == (int)Constant.ModuleType.RA30_105 && ch.No == 1)
            {
              continue;
            }
            else
            {
              var pt = ch.No * 2;
              //比較する利用の上下限とってくる
              if (this.displayDataType == SampleDataType.Normal)
              {
                if (ch.Type == (int)Constant.ModuleType.RA30_105)
                {
                  short ll1 = lasts[ch.SlotNo, (pt)];
                  short ll2 = BitConverter.ToInt16(data, i * this.originalSampleSize + ch.PacketPosNormal);
                  short hl1 = lasts[ch.SlotNo, pt + 1];
                  min = (short)(ll1 | ll2);
                  max = (short)(hl1 | (ll1 ^ ll2)); //OR (or)
                }
                else
                {
                  min = Math.Min(lasts[ch.SlotNo, (pt)], BitConverter.ToInt16(data, i * this.originalSampleSize + ch.PacketPosNormal));
                  max = Math.Max(lasts[ch.SlotNo, (pt + 1)], BitConverter.ToInt16(data, i * this.originalSampleSize + ch.PacketPosNormal));
                }
                lasts[ch.SlotNo, (pt)] = min;
                lasts[ch.SlotNo, (pt + 1)] = max;
              }
              else
              {
                if (ch.Type == (int)Constant.ModuleType.RA30_105)
                {
                  short ll1 = lasts[ch.SlotNo, (pt)];
                  short ll2 = BitConverter.ToInt16(data, i * this.originalSampleSize + ch.PacketPosPP);
                  short hl1 = lasts[ch.SlotNo, pt + 1];
                  short hl2 = BitConverter.ToInt16(data, i * this.originalSampleSize + ch.PacketPosPP + 2);
                  min = (short)(ll1 | ll2);
                  max = (short)((hl1 | hl2) | (ll1 ^ ll2)); //OR (or)
                }
                else
                {
                  min = Math.Min(lasts[ch.SlotNo, (pt)], BitConverter.ToInt16(data, i * this.originalSampleSize + ch.PacketPosPP));
                  max = Math.Max(lasts[ch.SlotNo, (pt + 1)], BitConverter.ToInt16(data, i * this.originalSampleSize + ch.PacketPosPP + ch.ByteWidth));
                }
                lasts[ch.SlotNo, (pt)] = min;
                lasts[ch.SlotNo, (pt + 1)] = max;
              }
            }
          }
          // 0.1.2　メモリ対応　イベントを収集する
          lasEv = (short)(lasEv | BitConverter.ToInt16(data, (i + 1) * this.originalSampleSize - 2));
        }
        ct++;
        // ctが間引き比分母の倍数になれば、最後のサンプルで縮小データを確定
        if (i % viewDisplayYDen == viewDisplayYDen - 1)
        {
          // Flushing at the last sample of a group also checks cancelReducing, so a change of
          // record kind stops the loop after the point just written.
          SetReducedData2Buffer();
          if (this.cancelReducing)
            break;
          ct = 0;
        }
      }
      // ctが間引き比分母の倍数に満たない端数サンプルの場合
      if (ct > 0)
      {
        //読込番地
        pos = (readDataStartCount + reduceCnt) * this.displaySampleSize;
        // A trailing partial group with fewer than viewDisplayYDen samples is still written, as
        // one point at the next position.
        SetReducedData2Buffer();
      }
    }
  }
}
