using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

namespace RA3100FileConverterWPF
{
    /// <summary>
    /// ユーティリティクラス
    /// </summary>
    internal class Utility
    {
        #region ContextやIniファイルアクセスユーティリティ

        /// <summary>
		/// Iniファイル区切りからの文字列取得
		/// </summary>
		/// <param name="lpAppName">Iniファイルの囲み文字列</param>
		/// <param name="lpKeyName">Iniファイルの項目</param>
		/// <param name="lpDefault">デフォルト値</param>
		/// <param name="lpReturnedString">Iniファイルから取得する文字列</param>
		/// <param name="nSize">取得する文字列サイズ</param>
		/// <param name="lpFileName">INIファイルパス</param>
		[DllImport("KERNEL32.DLL")]
		public static extern uint GetPrivateProfileString(
			string lpAppName,
			string lpKeyName,
			string lpDefault,
			StringBuilder lpReturnedString,
			uint nSize,
			string lpFileName);

		/// <summary>
		/// Iniファイル区切りからの文字列取得
		/// </summary>
		/// <param name="lpAppName">Iniファイルの囲み文字列</param>
		/// <param name="lpKeyName">Iniファイルの項目</param>
		/// <param name="lpDefault">デフォルト値</param>
		/// <param name="lpReturnedString">Iniファイルから取得する文字列</param>
		/// <param name="nSize">取得する文字列サイズ</param>
		/// <param name="lpFileName">INIファイルパス</param>
		[DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringA")]
		public static extern uint GetPrivateProfileStringByByteArray(
			string lpAppName,
			string lpKeyName,
			string lpDefault,
			[Out]Byte[] lpReturnedString,
			uint nSize,
			string lpFileName);

		/// <summary>
		/// Iniファイル区切りからの値字列取得
		/// </summary>
		/// <param name="lpAppName">Iniファイルの囲み文字列</param>
		/// <param name="lpKeyName">Iniファイルの項目</param>
		/// <param name="nDefault">デフォルト値</param>
		/// <param name="lpFileName">INIファイルパス</param>
		[DllImport("KERNEL32.DLL")]
		public static extern uint GetPrivateProfileInt(
			string lpAppName,
			string lpKeyName,
			Int32 nDefault,
			string lpFileName);

		/// <summary>
		/// Iniファイル区切りへの値字列書き込み
		/// </summary>
		/// <param name="lpAppName">Iniファイルの区切り名称</param>
		/// <param name="lpKeyName">Iniファイルの項目</param>
		/// <param name="lpString">書き込む文字列</param>
		/// <param name="lpFileName">INIファイルパス</param>
		[DllImport("KERNEL32.DLL")]
		public static extern uint WritePrivateProfileString(
			string lpAppName,
			string lpKeyName,
			string lpString,
			string lpFileName);

		/// <summary>
		/// Iniファイルより文字列値を取得
		/// </summary>
		/// <param name="strPath">INIファイルパス</param>
		/// <param name="strSection">セクション名称</param>
		/// <param name="strKey">キー名称</param>
		/// <returns>取得結果に対応した文字列値</returns>
		public static string GetIniValueString(string strPath, string strSection, string strKey)
		{
			// The capacity is also passed as nSize. Text longer than 1023 characters comes back
			// truncated, because one place is kept for the terminating null.
			StringBuilder ReturnedString = new StringBuilder(1024);

			// Initialize.iniから読み込む
			GetPrivateProfileString(strSection, strKey, String.Empty, ReturnedString, (uint)ReturnedString.Capacity, strPath);

			// A missing key, section or file yields the String.Empty default given above, never
			// null.
			return ReturnedString.ToString();
		}

		/// <summary>
		/// Iniファイルより文字列値を取得
		/// </summary>
		/// <param name="strPath">INIファイルパス</param>
		/// <param name="strSection">セクション名称</param>
		/// <param name="strKey">キー名称</param>
		/// <param name="eEncoding">環境依存のエンコーディングを指定する場合は null</param>
		/// <returns>取得結果に対応した文字列値</returns>
		public static async Task<string> GetIniValueString(string strPath, string strSection, string strKey, Encoding eEncoding)
        {
			// Only Read loads lines, and it must finish before SetSection so the section search
			// sees the file's content.
			IniFileReader ini = new IniFileReader(strPath, eEncoding);
			await ini.Read(strPath, eEncoding);
			// Initialize.iniから読み込む
			ini.SetSection(strSection);
			// GetValue returns the String.Empty default when the section or key is missing, so
			// ToString is called on a non-null string here.
			return ini.GetValue(strKey, String.Empty).ToString();
		}

        #endregion

        #region 共通ユーティリティ

        /// <summary>
        /// 数値のDigitsを取得
        /// </summary>
        public static int GetDigits(int intValue)
        {
            // Log10(0) is negative infinity, so zero is handled on its own. Example: 999 gives
            // Log10 2.9996, truncated to 2, plus 1 = 3 digits; 1000 gives 4.
            if (intValue == 0)
                return 1;
            else
                return (int)(Math.Log10(intValue)) + 1;
        }

        /// <summary>
        /// 数値のDigitsを取得
        /// </summary>
        public static int GetDigits(long intValue)
        {
            // Same rule for long values, e.g. 12345 → Log10 4.09 → 4 + 1 = 5.
            if (intValue == 0)
                return 1;
            else
                return (int)(Math.Log10(intValue)) + 1;
        }

        /// <summary>
        /// 1未満は 0 になる
        /// </summary>
        public static int GetDigits(double dblValue)
        {
            // Counts only the digits of the integer part: 123.45 → Log10 2.09 → 3. Values below 1,
            // including 0.5 and 0, give 0, unlike the integer overloads, which give 1 for zero.
            if (dblValue < 1.0)
                return 0;
            else
                return (int)(Math.Log10(dblValue)) + 1;
        }
        #endregion
    }
}
