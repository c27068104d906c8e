using Omniace.Models;

namespace Omniace.Modules
{
    /// <summary>
    /// デジタル入出力シリーズのモジュール (RA30-112, Module.Type 12)。チャンネル一覧の共通・グラフ設定では
    /// チャンネルとモジュールの欄だけを表示し、一括変更の対象にしない。
    /// </summary>
    public static class ModuleTestModule
    {
        public const int TypeID = (int)Constant.ModuleType.RA30_112;
    }
}
