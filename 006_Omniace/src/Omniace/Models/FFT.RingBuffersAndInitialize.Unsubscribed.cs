/*
 * Runs one FFT data step. In mode 0 it first reads the play position and, on success, copies
 * gBMFFTBuffer into gBMFFTSampleDataArray. When the monitor is active and an active table's
 * setting will start analysis, it starts range analysis (not in mode 0), finishes it, and
 * refreshes the time lines and bitmaps of both charts. Otherwise it ends running analyses and may
 * clear the graphs. Subslot data is discarded at the end on every path that reaches it.
 */
using BinaryDataHeader;
using MathNet.Numerics;
using Omniace.ViewModels;
using Prism.Mvvm;
using System;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.System.Threading;
using Windows.UI.Core;
using Windows.UI.Input;

// Members of FFT.RingBuffersAndInitialize.cs that nothing calls, subscribes or wires and that do not compile
// (written against another FFT interface, or calling such members); they stay out of the build (see README "Files left out of the build").
namespace Omniace.Models
{
    public partial class FFT
    {
        //データ更新
        private async Task Update(int mode, bool updateDraw, bool updateAnalyzeRangeRingBuffer,
            long samplingTimeNs, FFTSetting fftSetting1, FFTSetting fftSetting2,
            FftAnalyzer analizer1, FftAnalyzer analizer2, AddAnalyzeRangeRingBufferDelegate addAnalyzeRangeRingBuffer)
        {
            if (mode == 0)
            {
                // 再生モードの場合か、SSD再生モードの場合
                // SSD停止時にはこの関数は呼ばれない
                try
                {
                    // 再生開始前に再生位置確認スライダーで強制的に停止した場合
                    // samplingDataに再生データを入れられないので、return する
                    int position = MainControl.RA3100ForSaisei.SaiseiControl.GetPlayPosition(MainControl.RA3100ForSaisei.RA3100RecordParameter.MasterSlotNo);
                    if (position == -1)
                    {
                        return;
                    }

                    // The position value doubles as a StreamingReadResult code. A value that
                    // matches no named case falls to default, and the step goes on.
                    SaiseiControl.StreamingReadResult result = (SaiseiControl.StreamingReadResult)position;
                    switch (result)
                    {
                        case SaiseiControl.StreamingReadResult.Success:
                            break;
                        case SaiseiControl.StreamingReadResult.Error:
                            // 同じデータを使わないように処理する場合はここに入る、処理を継続する場合はここに入らない
                            return;
                        case SaiseiControl.StreamingReadResult.FileEnd:
                            // The play point moves on by ScrollPointByMS divided by the sampling
                            // time in ms. For example, 100 over 0.5 ms is 200 points.
                            MainControl.RA3100ForSaisei.SaiseiControl.CurrentPlayPoint +=
                                MainControl.RA3100ForSaisei.SaiseiControl.ScrollPointByMS
                                / (double)MainControl.RA3100ForSaisei.RA3100RecordParameter.SSDRecordParameter.SamplingTime.TotalMilliSecond;
                            // At or past the last recorded point, playback stops. In both branches
                            // the position is set and the step ends without any analysis.
                            if (MainControl.RA3100ForSaisei.SaiseiControl.CurrentPlayPoint >= MainControl.RA3100ForSaisei.SaiseiControl.TotalRecordSamplingPointNum)
                            {
                                // End
                                MainControl.RA3100ForSaisei.SaiseiControl.StopPlay();
                                MainControl.RA3100ForSaisei.SaiseiControl.SetCurrentPlayPosition();
                                return;
                            }
                            else
                            {
                                // 再生位置更新
                                MainControl.RA3100ForSaisei.SaiseiControl.SetCurrentPlayPosition();
                                return;
                            }
                        default:
                            break;
                    }

                    // Subslot storage is created only when absent, before BitCopy fills the sample
                    // array.
                    if (gBMFFTSampleDataArray.bSubSlotData == null)
                    {
                        gBMFFTSampleDataArray.EnsureSubslotData(true);
                    }
                    gBMFFTSampleDataArray.BitCopy(gBMFFTBuffer);
                }
                catch (Exception e)
                {
                    // Any failure in reading or copying ends this step silently. No analysis or
                    // drawing follows, and the discard at 794 is skipped.
                    return;
                }
            }

            if (MeasureActiveMonitor)
            {
                // Analysis runs when table 1 or table 2 has a non-zero Mode and its setting
                // reports that analysis will start.
                if ((FftSetting1.Mode != 0 && fftSetting1.WillStartAnalyze()) ||
                    (FftSetting2.Mode != 0 && fftSetting2.WillStartAnalyze()))
                {
                    // When Analizer1 holds no pending analyses, the previous range is finished
                    // before new ranges are started.
                    if (Analizer1.GetCountAnalyzeState() <= 0)
                    {
                        // FFT解析中のデータが0件だったら解析を終えさせる
                        FinishRangeAnalysis();
                    }

                    // The range end depends on Mode. Mode 0 takes one block,
                    // CalcSamplingDataSize() − 2, e.g. 1024 − 2 = 1022. Other modes take RowMax
                    // blocks, e.g. 8 × 1024 − 2 = 8190.
                    if (mode != 0)
                    {
                        // StartAnalyzeを呼ぶと演算受付を開始する。受付データ数が限度を超えているとEndAnalyzeで解析を終了する
                        analizer1.StartAnalyzeRange(gBMFFTSampleDataArray, samplingTimeNs, 0, analizer1.FftSetting.Mode == 0 ? CalcSamplingDataSize() - 2 : gBMFFTSampleDataArray.RowMax * CalcSamplingDataSize() - 2);
                        analizer2.StartAnalyzeRange(gBMFFTSampleDataArray, samplingTimeNs, 0, analizer2.FftSetting.Mode == 0 ? CalcSamplingDataSize() - 2 : gBMFFTSampleDataArray.RowMax * CalcSamplingDataSize() - 2);
                    }
                    // This runs in every mode, so mode 0 only completes ranges already accepted by
                    // the analyzers.
                    FinishAnalyzeRange(mode, samplingTimeNs, addAnalyzeRangeRingBuffer); // 演算を実施しFFTのデータを作成する

                    // Chart refresh happens only when a redraw or a ring-buffer update is
                    // requested. Analysis alone does not touch the charts.
                    if (updateDraw || updateAnalyzeRangeRingBuffer)
                    {
                        var actNum1 = GetFirstActiveChNum(fftSetting1);
                        var actNum2 = GetFirstActiveChNum(fftSetting2);

                        // Timeグラフ
                        // 表1、表2両方とも、設定されているチャンネル数以内の配列から能動可能なチャンネル番号と一致している配列(結果表示ウインドウ内限定)を取り出し描画に用いる
                        Chart1.SetTimeLines(mode,
                            Analizer1.GetAnalyzedDataXAxis(0).ToArray(),
                            Analizer1.GetAVGDataYAxis(0).ToArray());
                        Chart2.SetTimeLines(mode,
                            Analizer2.GetAnalyzedDataXAxis(0).ToArray(),
                            Analizer2.GetAVGDataYAxis(0).ToArray());

                        // Subslot data is prepared with false before the XY bitmaps are built.
                        gBMFFTSampleDataArray.EnsureSubslotData(false);
                        // Xyグラフ
                        // 表1、表2両方とも、能動可能な最初のチャンネル番号でないと始まらないので、最初から能動可能なチャンネル番号を参照する
                        Chart1.SetBitmap(
                            Analizer1.GetAVGDataXAxis(0).ToArray(),
                            Analizer1.GetAVGDataYAxis(0).ToArray());
                        Chart2.SetBitmap(
                            Analizer2.GetAVGDataXAxis(0).ToArray(),
                            Analizer2.GetAVGDataYAxis(0).ToArray());
                    }
                }
                else
                {
                    // データが有効ではなくなったらこのあたりの処理が呼ばれる。
                    if (Analizer1.GetCountAnalyzeState() > 0 || Analizer2.GetCountAnalyzeState() > 0)
                    {
                        // Only outside mode 0 are both analyses ended, one after the other, and
                        // the ring buffer reset. Both modes then finish the range analysis.
                        if (mode != 0)
                        {
                            // FFTのデータがない場合は解析を新たに開始する
                            await Analizer1.EndAnalyzeRange();
                            await Analizer2.EndAnalyzeRange();
                            InitializeAnalyzeRangeRingBuffer();
                        }
                        FinishRangeAnalysis();
                    }
                    // The graphs are cleared only when a redraw is requested, even if no analysis
                    // was pending.
                    if (updateDraw)
                    {
                        ClearGraph1();
                        ClearGraph2();
                    }
                }
            }

            // 表1、表2両方とも、能動可能な最初のチャンネル番号を取得
            int GetFirstActiveChNum(FFTSetting setting)
            {
                // Returns the index of the first true entry below iNumberChannels. For {false,
                // true, true} with 2 channels it gives 1. With no match, FirstOrDefault gives 0,
                // the same as channel 0 being active.
                return (from H in setting.ActiveChNum.Select((item, index) => new { Value = item, Index = index })
                        where (H.Value == true && H.Index < gBMFFTSampleDataArray.iNumberChannels)  // これがないと、表1return true条件でarrayOutOfBoundが発生する由。
                        select H.Index).FirstOrDefault();
            }

            // Early returns in the mode 0 block never reach this line.
            gBMFFTSampleDataArray.DiscardSubslotData();
        }
    }
}
