/*
 * Changes the horizontal display rate of the replay chart, where the rate is Den/Num samples per
 * pixel. ChangeDisplayRateX stores the requested rate and raises pauseDrawInitFlgReplay, then runs
 * a worker task under the pauseData and this locks. That task recomputes the window limits, the
 * optional centred thumbnail view, the division size and the graph interval for the selected
 * record type, calls RequestInitReplayTYChart, and spins until the flag is cleared.
 * InitReplayYTChart fills zero arguments from the current rate, reduces the fraction by its
 * greatest common divisor and writes it to the view model. It also keeps the earlier left limits
 * so a stopped replay can be moved back to them.
 */
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Effects;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.Text;
using Microsoft.Graphics.Canvas.UI;
using Microsoft.Graphics.Canvas.UI.Xaml;
using System;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.UI.Popups;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Shapes;
using Omniace.Models;
using ControlModeEnum = Omniace.Models.RA3100RecordParameter.ControlModeEnum;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlYt : UserControl
    {
        //=====================================//
        // 拡大率変更（履歴なし）の制御        //
        //=====================================//

        private async Task ChangeDisplayRateX(int newRateDen, int newRateNum, bool noChangePos)
        {
            //待機時Den/Num更新
            nextInitReplayYTChartDen = newRateDen;
            // These pending values are stored before zero arguments are replaced, so a zero
            // argument is stored as zero here even though the current rate is used below.
            nextInitReplayYTChartNum = newRateNum;
            // cancelReducing takes the current reducing value so any reduction already in progress
            // can be cancelled.
            cancelReducing = reducing;
            // Raised once before the loop; the worker task below spins until the draw side clears
            // it, which is how each pass waits for the redraw.
            this.pauseDrawInitFlgReplay = true;

            // Read inside the worker task to decide whether the thumbnail view is recentred at the
            // new rate or kept where it is.
            this.noChangeViewPos = noChangePos;

            //拡大率-分母(Den)のみを指定する場合、分子(Num)。もう片方は変化しない
            if (newRateDen == 0)
            {
                // Zero means keep the current component. Example: with a current rate of 4/1, a
                // call with (0, 3) targets 4/3.
                newRateDen = ViewModel.DisplayRateX_Den;
            }
            if (newRateNum == 0)
            {
                newRateNum = ViewModel.DisplayRateX_Num;
            }

            // If the target already equals the current rate, nothing is queued and the returned
            // task completes at once.
            if ((ViewModel.DisplayRateX_Den != newRateDen) || (ViewModel.DisplayRateX_Num != newRateNum))
            {
                // Repeats until the view model reaches the requested rate. Each pass makes one
                // request and waits for the draw thread to apply it.
                while ((ViewModel.DisplayRateX_Den != newRateDen) || (ViewModel.DisplayRateX_Num != newRateNum))
                {
                    // Task.Run keeps the locking and the busy wait off the calling thread; after
                    // each awaited pass the while condition reads the view model again.
                    await Task.Run(() =>
                      {
                          // Takes the replay buffer lock first and then this. Any other code
                          // taking both locks must use the same order to avoid deadlock.
                          lock (this.pauseData)
                          {
                              // The inner lock covers only the limit, division and interval
                              // updates, not the request or the wait that follow.
                              lock (this)
                              {

                                  // 拡大率変更前の表示位置記憶LX/RXをセットする
                                  // 以降、新拡大率適用後の表示位置を先に確定させ、データ読み込みやグラフ再描画等の重い処理はあとで行う。
                                  // （見かけ上、表示位置が新拡大率ver.になっているハズ）
                                  if ((ViewModel.DisplayRateX_Den != newRateDen) || (ViewModel.DisplayRateX_Num != newRateNum))
                                  {
                                      // The current rate is Den/Num samples per pixel. Example:
                                      // Den 4 and Num 1 give 4, so the window spans
                                      // YTChartHztPoint * 4 samples.
                                      double currentRateX = ViewModel.DisplayRateX_Den / (double)ViewModel.DisplayRateX_Num;

                                      // Each case writes only the fields of its own record type; a
                                      // record type with no case leaves every limit unchanged.
                                      switch (ViewModel.SelectedRecordType)
                                      {
                                          // プリンタ
                                          case MainPageViewModel.RecordType.Printer:
                                              // TabFileNo is 1-based. The left limit starts at the
                                              // file's last sample, and the right limit is one
                                              // screen width at the current rate before it.
                                              long newViewLimitLX = ViewModel.MainControl.RA3100ForSaisei.RA3100PrtStatus.PrinterRecordFiles[ViewModel.TabFileNo - 1].RecordDataSampleNum;
                                              // The stored left limit is the file's full sample
                                              // count; the omit adjustment below changes only the
                                              // stored field, not the local newViewLimitLX used
                                              // for the division size.
                                              prtWindowViewLimitLXReplay = newViewLimitLX;
                                              // This uses the old rate, not the new one. Example:
                                              // with Den 4 and Num 1 and a left limit of 100000,
                                              // the right limit is 100000 minus 4 times
                                              // YTChartHztPoint.
                                              prtWindowViewLimitRXReplay = (long)(prtWindowViewLimitLXReplay - Constant.YTChartHztPoint * currentRateX);
                                              // When replay is not playing, the left limit is
                                              // pulled back by the omitted tail samples.
                                              if (!ViewModel.SaiseiBtnChecked) { prtWindowViewLimitLXReplay -= ViewModel.MainControl.CauseRecord.EndOmitSampleNumPrt; }
                                              this.noChangeViewPos = noChangePos;
                                              if (!noChangeViewPos)
                                              {
                                                  // Centers the thumbnail position at the new rate. RX
                                                  // is half a screen before LX, and the record limit
                                                  // RX is one full screen before the thumbnail RX.
                                                  long newViewLX = this.CulcCenterViewPoint(ViewModel.ThumbnailPrtViewSamplingCountSaisei, ViewModel.MainControl.RA3100ForSaisei.RA3100PrtStatus.PrinterRecordFiles[ViewModel.TabFileNo - 1].RecordDataSampleNum, newRateDen / (double)newRateNum);
                                                  // The half-screen width is taken at the new rate, so
                                                  // the visible window is centred on newViewLX at that
                                                  // rate.
                                                  long newViewRX = newViewLX - (long)(Constant.YTChartHztPoint * (newRateDen / (double)newRateNum) / 2);
                                                  ViewModel.ThumbnailPrtViewLimitRX = newViewRX;
                                                  ViewModel.ThumbnailPrtViewLimitLX = newViewLX;
                                                  long newRecLimitRX = ViewModel.ThumbnailPrtViewLimitRX;
                                                  long newRecLimitLX = newViewLimitLX;
                                                  // When recentring, this value replaces the right
                                                  // limit set above from the old rate, so the division
                                                  // size below is based on the new rate and the
                                                  // centred position.
                                                  newRecLimitRX = (long)(newRecLimitRX - Constant.YTChartHztPoint * (newRateDen / (double)newRateNum));
                                                  if (!ViewModel.SaiseiBtnChecked) { newRecLimitLX -= ViewModel.MainControl.CauseRecord.EndOmitSampleNumPrt; }
                                                  prtWindowViewLimitRXReplay = newRecLimitRX;
                                              }

                                              // The window width is split into
                                              // yDivCountTotalNumMax * 2 divisions. Integer
                                              // division drops any remainder.
                                              prtxDivSizeReplay = (newViewLimitLX - prtWindowViewLimitRXReplay) / (yDivCountTotalNumMax * 2);
                                              // Example: if newViewLimitLX minus the right limit
                                              // is 4000 and yDivCountTotalNumMax is 10, each
                                              // division is 4000 / 20 = 200, and the interval is
                                              // 200 divided by sampleInterval_usec.
                                              prtDisplayGraphInterval = prtxDivSizeReplay / sampleInterval_usec;
                                              break;
                                          // SSD
                                          case MainPageViewModel.RecordType.SSD:
                                              // Same steps as the printer case, using the SSD
                                              // record files, the SSD thumbnail fields and
                                              // EndOmitSampleNumSSD.
                                              newViewLimitLX = ViewModel.MainControl.RA3100ForSaisei.RA3100SSDStatus.SSDRecordFiles[ViewModel.TabFileNo - 1].RecordDataSampleNum;
                                              ssdWindowViewLimitLXReplay = newViewLimitLX;
                                              ssdWindowViewLimitRXReplay = (long)(ssdWindowViewLimitLXReplay - Constant.YTChartHztPoint * currentRateX);
                                              if (!ViewModel.SaiseiBtnChecked) { ssdWindowViewLimitLXReplay -= ViewModel.MainControl.CauseRecord.EndOmitSampleNumSSD; }

                                              this.noChangeViewPos = noChangePos;
                                              if (!noChangeViewPos)
                                              {
                                                  // The centre is computed from the SSD thumbnail
                                                  // sampling count and the SSD file's sample count at
                                                  // the new Den/Num rate.
                                                  long newViewLX = this.CulcCenterViewPoint(ViewModel.ThumbnailSSDViewSamplingCountSaisei, ViewModel.MainControl.RA3100ForSaisei.RA3100SSDStatus.SSDRecordFiles[ViewModel.TabFileNo - 1].RecordDataSampleNum, newRateDen / (double)newRateNum);
                                                  long newViewRX = newViewLX - (long)(Constant.YTChartHztPoint * (newRateDen / (double)newRateNum) / 2);
                                                  ViewModel.ThumbnailSSDViewLimitRX = newViewRX;
                                                  ViewModel.ThumbnailSSDViewLimitLX = newViewLX;
                                                  long newRecLimitRX = ViewModel.ThumbnailSSDViewLimitRX;
                                                  long newRecLimitLX = newViewLimitLX;
                                                  newRecLimitRX = (long)(newRecLimitRX - Constant.YTChartHztPoint * (newRateDen / (double)newRateNum));
                                                  if (!ViewModel.SaiseiBtnChecked) { newRecLimitLX -= ViewModel.MainControl.CauseRecord.EndOmitSampleNumSSD; }
                                                  ssdWindowViewLimitRXReplay = newRecLimitRX;
                                              }
                                              // The division size again uses the unadjusted left
                                              // limit newViewLimitLX, not
                                              // ssdWindowViewLimitLXReplay after the omit
                                              // subtraction.
                                              ssdxDivSizeReplay = (newViewLimitLX - ssdWindowViewLimitRXReplay) / (yDivCountTotalNumMax * 2);
                                              ssdDisplayGraphInterval = ssdxDivSizeReplay / sampleInterval_usec;
                                              break;
                                          // メモリ
                                          case MainPageViewModel.RecordType.Memory:
                                              // Memory indexes its blocks by MemoryBlockViewNo,
                                              // which is also 1-based, instead of TabFileNo.
                                              newViewLimitLX = ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1].RecordDataSampleNum;
                                              memWindowViewLimitLXReplay = newViewLimitLX;
                                              memWindowViewLimitRXReplay = (long)(memWindowViewLimitLXReplay - Constant.YTChartHztPoint * currentRateX);
                                              if (!ViewModel.SaiseiBtnChecked) { memWindowViewLimitLXReplay -= ViewModel.MainControl.CauseRecord.EndOmitSampleNumMem; }

                                              this.noChangeViewPos = noChangePos;
                                              if (!noChangeViewPos)
                                              {
                                                  // Centred from the memory thumbnail sampling count
                                                  // at the new rate, as in the other two cases.
                                                  long newViewLX = this.CulcCenterViewPoint(ViewModel.ThumbnailMemViewSamplingCountSaisei, ViewModel.MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[ViewModel.MemoryBlockViewNo - 1].RecordDataSampleNum, newRateDen / (double)newRateNum);
                                                  long newViewRX = newViewLX - (long)(Constant.YTChartHztPoint * (newRateDen / (double)newRateNum) / 2);
                                                  ViewModel.ThumbnailMemViewLimitRX = newViewRX;
                                                  ViewModel.ThumbnailMemViewLimitLX = newViewLX;
                                                  long newRecLimitRX = ViewModel.ThumbnailMemViewLimitRX;
                                                  long newRecLimitLX = newViewLimitLX;
                                                  newRecLimitRX = (long)(newRecLimitRX - Constant.YTChartHztPoint * (newRateDen / (double)newRateNum));
                                                  if (!ViewModel.SaiseiBtnChecked) { newRecLimitLX -= ViewModel.MainControl.CauseRecord.EndOmitSampleNumMem; }
                                                  memWindowViewLimitRXReplay = newRecLimitRX;
                                              }
                                              // Same split into yDivCountTotalNumMax * 2
                                              // divisions, taken from the memory block's
                                              // unadjusted sample count.
                                              memxDivSizeReplay = (newViewLimitLX - memWindowViewLimitRXReplay) / (yDivCountTotalNumMax * 2);
                                              memDisplayGraphInterval = memxDivSizeReplay / sampleInterval_usec;
                                              break;
                                      }
                                  }
                              }

                              // The request is made outside the inner lock but still under the
                              // buffer lock.
                              this.RequestInitReplayTYChart(newRateDen, newRateNum);
                              // If the view model reads 1:1 at this point, the pending next-init
                              // rate is reset to zero.
                              if ((ViewModel.DisplayRateX_Den == 1) && (ViewModel.DisplayRateX_Num == 1))
                              {
                                  this.nextInitReplayYTChartDen = 0;
                                  this.nextInitReplayYTChartNum = 0;
                              }

                              // Busy-waits on a worker thread until the draw side clears
                              // pauseDrawInitFlgReplay. If the flag is never cleared, this task
                              // never finishes.
                              while (this.pauseDrawInitFlgReplay) { }
                          }
                      });
                }
            }
        }

        /// <summary>
        /// 拡大率を変更
        /// </summary>
        /// <param name="newRateDen"></param>
        /// <param name="newRateNum"></param>
        private async Task InitReplayYTChart(int newRateDen, int newRateNum)
        {
            //拡大率-分母(Den)のみを指定する場合、分子(Num)。もう片方は変化しない
            if (newRateDen == 0)
            {
                // Same zero rule as ChangeDisplayRateX: a zero component keeps the view model's
                // current value.
                newRateDen = ViewModel.DisplayRateX_Den;
            }
            if (newRateNum == 0)
            {
                newRateNum = ViewModel.DisplayRateX_Num;
            }
            //拡大率-約分
            int gcd = (int)MathNet.Numerics.Euclid.GreatestCommonDivisor(newRateDen, newRateNum);
            // Reduces the fraction before storing it. Example: 4/2 has a divisor of 2 and becomes
            // 2/1, and 6/4 becomes 3/2.
            newRateDen /= gcd;
            newRateNum /= gcd;

            //現在位置をメインデータから取得(拡大率)
            long tSamplingCountNow;
            long tSamplingCountMemNow;

            // In replay the position comes from the graph display point, taking the first element
            // of the returned pair; otherwise it comes from the thumbnail sampling counts.
            if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                //表示位置取得
                (long viewRX, long _) = this.GetDataSampleCountFromGraphDisplayPoint(true);
                // The memory position and the general position come from two separate calls with
                // the same argument.
                tSamplingCountMemNow = viewRX;
                (tSamplingCountNow, _) = this.GetDataSampleCountFromGraphDisplayPoint(true);
            }
            else
            {
                // プリンタ
                tSamplingCountNow = ViewModel.ThumbnailPrtViewSamplingCount;
                // Outside replay, the printer thumbnail count serves as the general position and
                // the memory thumbnail count as the memory one.
                tSamplingCountMemNow = ViewModel.ThumbnailMemViewSamplingCount;
            }

            // Converted with the rate held before this method writes the new one further down.
            // Example: a count of 8000 at Den 4 gives 2000 when Num is 1 and 4000 when Num is 2.
            long dataRX;
            // MainViewModelの拡大率基準に現在位置(レンジ単位)を計算
            switch (ViewModel.DisplayRateX_Num)
            {
                case 1:
                    // Converts the sample count to range units at the current rate. A Num of 1
                    // divides by Den, a Num of 2 doubles before dividing, and any other Num leaves
                    // the count unchanged.
                    dataRX = (tSamplingCountNow / ViewModel.DisplayRateX_Den);
                    break;
                case 2:
                    dataRX = (tSamplingCountNow * 2 / ViewModel.DisplayRateX_Den);
                    break;
                default:
                    dataRX = tSamplingCountNow;
                    break;
            }

            //特別に拡大率[1:1]の場合無条件で実施
            if ((newRateDen == 1) && (newRateNum == 1))
            {
                // At 1:1, the position is taken from SaiseiTabFileNo instead of the computed
                // value.
                dataRX = ViewModel.SaiseiTabFileNo;
            }

            //切り戻し点算出
            long tVLXPointPrt;
            long tVLXPointSSD;
            long tVLXPointMem;

            // The left limits are read before the rate is changed, so they reflect the previous
            // window.
            tVLXPointPrt = (long)prtWindowViewLimitLXReplay;
            tVLXPointSSD = (long)ssdWindowViewLimitLXReplay;
            tVLXPointMem = (long)memWindowViewLimitLXReplay;

            //拡大率変更前の設定に変更
            ViewModel.DisplayRateX_Den = newRateDen;
            // From here the view model holds the reduced rate; the loop condition in
            // ChangeDisplayRateX compares against these two properties.
            ViewModel.DisplayRateX_Num = newRateNum;

            //拡大率[1倍以上]に変更時、1:1データ再生状態をしていたら切り戻し実施
            if ((ViewModel.DisplayRateX_Den > 1) || (ViewModel.DisplayRateX_Num > 1))
            {
                // For positive components this covers every rate except 1:1.
                switch (ViewModel.SelectedRecordType)
                {
                    //プリンタ実装
                    case MainPageViewModel.RecordType.Printer:
                        // If replay is stopped and the position is at or past the range right
                        // limit, it jumps back to the left limit saved above. dataRX is not used
                        // after this point.
                        if ((ViewModel.SaiseiBtnChecked == false) && (grapRangeLimitRXReplay <= dataRX))
                        {
                            // The position is in range units while the replacement is the saved
                            // left limit in samples.
                            dataRX = tVLXPointPrt;
                        }
                        break;
                    //SSD実装
                    case MainPageViewModel.RecordType.SSD:
                        // SSD follows the same rule with its own saved left limit.
                        if ((ViewModel.SaiseiBtnChecked == false) && (grapRangeLimitRXReplay <= dataRX))
                        {
                            dataRX = tVLXPointSSD;
                        }
                        break;
                    //記録メモリ実装
                    case MainPageViewModel.RecordType.Memory:
                        // Memory follows the same rule with the memory block's saved left limit.
                        if ((ViewModel.SaiseiBtnChecked == false) && (grapRangeLimitRXReplay <= dataRX))
                        {
                            dataRX = tVLXPointMem;
                        }
                        break;
                }
            }
        }
    }
}
