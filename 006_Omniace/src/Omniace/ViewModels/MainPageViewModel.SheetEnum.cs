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
    }
}
