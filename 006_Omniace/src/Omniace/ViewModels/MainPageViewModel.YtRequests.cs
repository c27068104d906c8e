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
    }
}
