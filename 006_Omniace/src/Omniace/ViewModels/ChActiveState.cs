namespace Omniace.ViewModels
{
    /// <summary>
    /// チャンネル有効/無効コマンド (M01～M06, M99) で送る値。ON は 1、OFF は 0
    /// (チャンネル設定画面が Convert.ToInt16(ActiveSwitch) で送る値と同じ)。
    /// </summary>
    public enum ChActiveState
    {
        InActive = 0,
        Active = 1,
    }
}
