/*
 * Lets the YT view be asked to print the paused chart or to discard replay data, raising each
 * event only when a handler is attached. TriggerTime gives the replayed record's trigger in
 * seconds; for example, trigger point 1001 at 1 ms sampling gives (1001 − 1) × 1,000,000 ns / 1e9
 * = 1.0 s.
 */
using System;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        /// <summary>一時停止中の手動プリント: YT 画面が停止中のチャートを印字する</summary>
        public event EventHandler RequestPauseYTPrint;
        private void PrintPauseYTChart() => RequestPauseYTPrint?.Invoke(this, EventArgs.Empty);

        /// <summary>再生表示していないとき: YT 画面が再生データを破棄する</summary>
        public event EventHandler RequestDisposeReplayData;
        private void OnRequestDisposeReplayData() => RequestDisposeReplayData?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// 再生中の記録のトリガ時刻 [s]（記録開始から）: メモリ記録は表示ブロックのトリガ点（CSV の
        /// TriggeredTime と同じ）、SSD/プリンタ記録はトリガ点を持たず記録開始がトリガ (0)
        /// </summary>
        public double TriggerTime => SelectedRecordType == RecordType.Memory
            ? (MainControl.RA3100ForSaisei.RA3100MemStatus.MemoryRecordBlocks[MemoryBlockViewNo - 1].TriggerPointFromRecordStart - 1)
                * MainControl.RA3100ForSaisei.RA3100RecordParameter.MemRecordParameter.SamplingTime.GetNs() / 1e9
            : 0;
    }
}
