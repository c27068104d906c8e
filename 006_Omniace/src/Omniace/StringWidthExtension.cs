/*
 * Converts full-width ASCII-range characters and the ideographic space to their half-width forms,
 * one character at a time.
 */
using System.Text;

namespace Omniace
{
    public static class StringWidthExtension
    {
        /// <summary>
        /// 全角の英数字・記号 (U+FF01..U+FF5E) と全角スペースを半角に変えた文字列を返す。
        /// ほかの文字はそのまま。
        /// </summary>
        public static string zenkaku2hankaku(this string text)
        {
            // Each input character yields exactly one output character.
            var builder = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (c >= '\uFF01' && c <= '\uFF5E')
                {
                    // Full-width forms sit 0xFEE0 above ASCII: U+FF21 'Ａ' minus 0xFEE0 is U+0041
                    // 'A'.
                    builder.Append((char)(c - 0xFEE0));
                }
                else if (c == '\u3000')
                {
                    builder.Append(' ');
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }
    }
}
