/*
 * Gives log calls a type value and a caller location. PageInfo fills in the file, member and line
 * from the compiler's caller-info attributes when its arguments are left out, and ToString formats
 * them as name(line) member.
 */
using System.Runtime.CompilerServices;

namespace Omniace.Models
{
    /// <summary>
    /// ログ出力の種別 (MainPageViewModel.WriteLogDefault に渡す)
    /// </summary>
    public static class LoggerWrapper
    {
        public enum LoggingType
        {
            INFO,
        }
    }

    /// <summary>
    /// ログを書いた場所。new PageInfo() で呼び出し元のファイル、メソッド、行が入る。
    /// </summary>
    public class PageInfo
    {
        public string FileName { get; }
        public string MemberName { get; }
        public int LineNumber { get; }

        public PageInfo([CallerFilePath] string filePath = "", [CallerMemberName] string memberName = "", [CallerLineNumber] int lineNumber = 0)
        {
            // Backslashes become slashes first, so the folder is stripped whichever separator the
            // caller path uses.
            FileName = System.IO.Path.GetFileName(filePath.Replace('\\', '/'));
            MemberName = memberName;
            LineNumber = lineNumber;
        }

        public override string ToString()
        {
            return $"{FileName}({LineNumber}) {MemberName}";
        }
    }
}
