/*
 * Raises the view model's notifications to views: moving the YT chart to a sample point, how far a
 * footer thumbnail move goes past the display edge, a saved screenshot, and the start and end of a
 * record data list load. Each On method wraps its argument in the matching event args. It raises
 * the event only when a handler is attached, so with no subscriber the call does nothing.
 */
using System;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        /// <summary>
        /// YTチャートを指定サンプル位置へ移動する要求 (フッターサムネイル、ジャンプ → UctlYt)
        /// </summary>
        public event EventHandler<YTMoveToPointEventArgs> RequestYTMoveToPoint;

        public void OnRequestYTMoveToPoint(long point)
        {
            RequestYTMoveToPoint?.Invoke(this, new YTMoveToPointEventArgs(point));
        }

        /// <summary>
        /// フッターサムネイルの移動が表示範囲の端を越えた量の通知 (→ UctlYt)
        /// </summary>
        public event EventHandler<FooterThumbnailLimitOverMoveEventArgs> FooterThumbnailLimitOverMoveEvent;

        public void OnFooterThumbnailLimitOverMoveEvent(long movement)
        {
            FooterThumbnailLimitOverMoveEvent?.Invoke(this, new FooterThumbnailLimitOverMoveEventArgs(movement));
        }

        /// <summary>
        /// スクリーンショットが保存された通知 (UctlScreenShotDialog → 画面一覧の更新)
        /// </summary>
        public event EventHandler ImageListAdded;

        public void OnImageListAdded()
        {
            ImageListAdded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 記録データ一覧の読込み開始・終了 (UpdateRecordDataInfos → UctlRecordDataList)
        /// </summary>
        public event EventHandler StartUpdateRecordDataInfos;
        public event EventHandler EndUpdateRecordDataInfos;

        /// <summary>
        /// Start and end are separate events, so a listener only sees a complete load when both of
        /// these methods are called.
        /// </summary>
        public void OnStartUpdateList()
        {
            StartUpdateRecordDataInfos?.Invoke(this, EventArgs.Empty);
        }

        public void OnEndUpdateList()
        {
            EndUpdateRecordDataInfos?.Invoke(this, EventArgs.Empty);
        }
    }
}
