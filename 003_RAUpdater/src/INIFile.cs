using System;
using System.Collections.Generic;
using System.IO;

namespace RAUpdater
{
    /// <summary>
    /// Reads an ini file ("[Section]" lines, "Key=Value" lines, ';' comments). Section and key
    /// names are compared without regard to case. A missing file or key gives the default value.
    /// </summary>
    public class INIFile
    {
        private readonly Dictionary<string, string> mValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public INIFile(string instPath)
        {
            if (File.Exists(instPath) == false)
            {
                return;
            }
            string vstrSection = String.Empty;
            foreach (string vstrRaw in File.ReadAllLines(instPath))
            {
                string vstrLine = vstrRaw.Trim();
                if (vstrLine.StartsWith("[") && vstrLine.IndexOf(']') > 0)
                {
                    vstrSection = vstrLine.Substring(1, vstrLine.IndexOf(']') - 1).Trim();
                }
                else if (vstrLine.StartsWith(";") == false && vstrLine.IndexOf('=') > 0)
                {
                    string vstrKey = vstrSection + "\n" + vstrLine.Substring(0, vstrLine.IndexOf('=')).Trim();
                    // The first entry of a key wins.
                    if (mValues.ContainsKey(vstrKey) == false)
                    {
                        mValues[vstrKey] = vstrLine.Substring(vstrLine.IndexOf('=') + 1).Trim();
                    }
                }
            }
        }

        public string GetValue(string instSection, string instKey, string instDefault)
        {
            string vstrValue;
            if (mValues.TryGetValue(instSection + "\n" + instKey, out vstrValue))
            {
                return vstrValue;
            }
            return instDefault;
        }
    }
}
