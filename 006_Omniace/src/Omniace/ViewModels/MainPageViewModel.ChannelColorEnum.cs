/*
 * Declares the channel colour choices as an enum nested in the main page view-model.
 */
namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        /// <summary>
        /// チャンネルカラー。値は RA3100Structure.ConvertChannelColor の色番号 0～17 (Channel.ChannelColor) そのもの。
        /// 選択パネルはこの型を渡されると 18 色の色見本で選ばせる。
        /// </summary>
        public enum ChannelColorEnum
        {
            /// <summary>
            /// The members get their values from declaration order, so reordering or inserting one
            /// shifts every later colour number.
            /// </summary>
            Color0, Color1, Color2, Color3, Color4, Color5, Color6, Color7, Color8,
            Color9, Color10, Color11, Color12, Color13, Color14, Color15, Color16, Color17,
        }
    }
}
