/*
 * Holds five three-character command codes, each a letter plus two digits, grouped by purpose
 * under the Japanese comments.
 */
namespace RAUpdater
{
    static class RACntConst
    {
        // FPGAアップデート 
        public const string CNTCMD_FPGAUPDATE = "D07";
        public const string CNTCMD_GET_FPGAUPDATESTATUS = "I02";

        // 本体装置制御 
        public const string CNTCMD_TERMINATE_SYSTEM = "E04";

        // 本体情報の取得 
        public const string CNTCMD_GET_MODULEINFO = "I04";

        // ログ出力 
        public const string CNTCMD_WRITELOG = "E11";
    }
}
