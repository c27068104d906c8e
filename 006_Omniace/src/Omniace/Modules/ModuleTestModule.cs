namespace Omniace.Modules
{
    /// <summary>
    /// デジタル入出力シリーズのモジュール (Module.Type 12)。アナログの設定項目を持たないので、
    /// チャンネル一覧ではチャンネルとモジュールの欄だけを表示し、一括変更の対象にしない。
    /// </summary>
    public static class ModuleTestModule
    {
        public const int TypeID = 12;
    }
}
