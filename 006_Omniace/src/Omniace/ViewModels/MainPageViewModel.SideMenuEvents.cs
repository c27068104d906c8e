/*
 * Lets the view model signal views and dialogs without referencing them. Each On... method raises
 * its event with this view model as sender. Because of the null-conditional call, nothing happens
 * when no handler is subscribed. RecordDataSelectViewModel holds the record-data select screen
 * that is currently open.
 */
using System;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        /// <summary>カーソルメニューの「カーソルを中央へ」: YT 画面がカーソルを表示の中央へ動かす</summary>
        public event EventHandler RequestYTCursorCenter;
        public void OnRequestYTCursorCenter() => RequestYTCursorCenter?.Invoke(this, EventArgs.Empty);

        /// <summary>カーソルメニューの「カーソルへ移動」: YT 画面が表示をカーソル位置へ動かす</summary>
        public event EventHandler RequestYTCursorMoveToCursor;
        public void OnRequestYTCursorMoveToCursor() => RequestYTCursorMoveToCursor?.Invoke(this, EventArgs.Empty);

        /// <summary>メモリー記録の表示ブロックが変わった (引数は MemoryViewBlockNoChangedArgs、再生中なら replayView)</summary>
        public event EventHandler MemoryViewBlockNoChanged;
        /// <summary>
        /// MemoryViewBlockNoChanged is declared as a plain EventHandler. Handlers must therefore
        /// cast the EventArgs to MemoryViewBlockNoChangedArgs to read the replay flag passed here.
        /// </summary>
        public void OnMemoryViewBlockNoChangedArgs(bool replay) => MemoryViewBlockNoChanged?.Invoke(this, new MemoryViewBlockNoChangedArgs(replay));

        /// <summary>記録データを選んで読み込んだ (KirokuEnd は記録終了からそのまま再生に入ったとき true)</summary>
        public event EventHandler<KirokuDataUpdatedEventArgs> KirokuDataUpdated;
        public void OnKirokuDataUpdated(bool kirokuEnd) => KirokuDataUpdated?.Invoke(this, new KirokuDataUpdatedEventArgs(kirokuEnd));

        /// <summary>FFT のカーソル移動ボタン: FFT 画面へフォーカスを移してダイアログを閉じさせる</summary>
        public event EventHandler FftFocusRequesuted;
        public void OnFftFocusRequesuted() => FftFocusRequesuted?.Invoke(this, EventArgs.Empty);

        /// <summary>開いている記録データ選択画面 (閉じているときは null)。記録データ一覧の更新を受け取る</summary>
        public UctlRecordDataSelectViewModel RecordDataSelectViewModel { get; set; }
    }
}
