using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Windows.Storage;

namespace RA3100FileConverterWPF
{
    /// <summary>
	/// INIファイル読み込みクラス
	/// </summary>
    public class IniFileReader
    {
        /// <summary>
		/// 大文字小文字を区別しない場合はtrue
		/// </summary>
        public bool IgnoreCase { get; set; } = true;

        /// <summary>
        /// 取得した文字列を1行ごとに格納する
        /// </summary>
        private List<string> mLines = new List<string>();

        /// <summary>
        /// 指定したセクションの先頭の行番号
        /// </summary>
        private int mSectionTop = -1;

        /// <summary>
        /// Iniファイル読み出しコンストラクタ
        /// </summary>
        /// <param name="path">Iniファイルのパス</param>
        /// <param name="encoding">環境依存のエンコーディングを指定する場合は null を指定する</param>
        public IniFileReader(string path, Encoding encoding = null)
        {
            
        }

		/// <summary>
		/// Opens the file for reading through Windows.Storage (the file access a UWP caller has).
		/// Tests that run without WinRT point it at System.IO.
		/// </summary>
		internal static Func<string, Task<Stream>> OpenReadAsync = async path => (await (await StorageFile.GetFileFromPathAsync(path)).OpenReadAsync()).AsStreamForRead();

		/// <summary>
		/// Iniファイルを読み込み、空行とコメント行以外を格納する
		/// </summary>
		/// <param name="path">Iniファイルのパス</param>
		/// <param name="encoding">環境依存のエンコーディングを指定する場合は null を指定する</param>
		public async Task Read(string path, Encoding encoding = null)
		{
			if (encoding == null)
			{
				// Under .NET 5, Encoding.Default is UTF-8, not the system ANSI code page.
				encoding = Encoding.Default;
			}

			// If the file cannot be opened, this await throws, so callers get an exception instead
			// of the default value.
			// BOM detection is off, so the given encoding decides how the bytes are decoded. 81920
			// is the read buffer size.
			using (var reader = new StreamReader(await OpenReadAsync(path), encoding, false, 81920))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					// Lines are trimmed and empty or ';' lines are never stored. This is what
					// makes the s[0] checks in SetSection and GetValue both meaningful and in
					// range.
					line = line.Trim();
					if (!string.IsNullOrEmpty(line) && line[0] != ';')
					{
						mLines.Add(line);
					}
				}
			}
		}

		/// <summary>
		/// [セクション]が見つかればtrue
		/// </summary>
		/// <param name="section">セクション名</param>
		public bool SetSection(string section)
        {
            // A header needs at least "[" + name + "]". For "Main" that means length ≥ 6 with ']'
            // at index 5. Text after ']' is not checked, and the first matching header wins.
            int len = section.Length + 2;
            for (int i = 0; i < mLines.Count; i++)
            {
                string s = mLines[i];
                if (s[0] == '['
                 && len <= s.Length
                 && s[1 + section.Length] == ']'
                 && string.Compare(section, 0, s, 1, section.Length, IgnoreCase) == 0)
                {
                    // Values start on the line after the header; -1 means no section is selected,
                    // so GetValue returns the default.
                    mSectionTop = i + 1;
                    return true;
                }
            }
            mSectionTop = -1;
            return false;
        }
        /// <summary>
        /// 指定したセクションから値を取り出す
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="defaultValue">見つからなかったときの戻り値</param>
        public string GetValue(string key, string defaultValue = null)
        {
            if (mSectionTop < 0)
            {
                return defaultValue;
            }
            for (int i = mSectionTop; i < mLines.Count; i++)
            {
                string s = mLines[i];
                // The next header ends the section, so keys in later sections are never matched.
                if (s[0] == '[')
                {
                    return defaultValue;
                }
                // The key is matched as a prefix, and only whitespace may sit between it and '='.
                // Key "Rate" matches "Rate = 10" but not "RateMax=5", and the first matching line
                // wins.
                if (string.Compare(key, 0, s, 0, key.Length, IgnoreCase) == 0)
                {
                    for (int j = key.Length; j < s.Length; j++)
                    {
                        char ch = s[j];
                        if (ch == '=')
                        {
                            // Everything after the first '=' is trimmed and returned, so "Rate="
                            // yields an empty string, not the default.
                            return s.Substring(j + 1).Trim();
                        }
                        else if (!char.IsWhiteSpace(ch))
                        {
                            break;
                        }
                    }
                }
            }
            return defaultValue;
        }
    }

}
