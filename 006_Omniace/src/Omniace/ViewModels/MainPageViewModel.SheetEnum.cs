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
        /// FFT カーソルを置く窓。FullFrame は 1 画面表示、HalfFrame1/HalfFrame2 は 2 画面表示の
        /// 1 番目/2 番目の窓 (FirstWindowCursor は 1 番目の窓の別名)。
        /// </summary>
        public enum FftWindowCursorEnum
        {
            FullFrame,
            HalfFrame1,
            HalfFrame2,

            FirstWindowCursor = HalfFrame1,
        }
    }
}
