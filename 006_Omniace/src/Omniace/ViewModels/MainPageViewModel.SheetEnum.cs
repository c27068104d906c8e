namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        /// <summary>
        /// チャンネルを表示するシート。値は 1 始まりのシート番号 (Channel.SheetNo) そのもの。
        /// </summary>
        public enum SheetEnum
        {
            Sheet1 = 1,
            Sheet2 = 2,
            Sheet3 = 3,
        }

        /// <summary>
        /// チャンネル選択パネルで選べるチャンネル。Full (既定) は各チャンネルの有効表示どおり、
        /// ActiveOn はモジュールにあるチャンネル、Fft は FFT を使えるモジュールのチャンネル。
        /// </summary>
        public enum ChSelectModeEnum
        {
            Full,
            ActiveOn,
            Fft,

            Default = Full,
        }

        /// <summary>
        /// FFT カーソルを置く窓。HalfFrame1/HalfFrame2 は 2 画面表示の 1 番目/2 番目の窓
        /// (FullFrame と FirstWindowCursor は 1 番目の窓の別名、カーソル窓ボタンは 1↔2 を切り替える)。
        /// </summary>
        public enum FftWindowCursorEnum
        {
            HalfFrame1,
            HalfFrame2,

            FullFrame = HalfFrame1,
            FirstWindowCursor = HalfFrame1,
        }
    }
}
