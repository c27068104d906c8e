/*
 * Loads INI-style text into memory, answers typed lookups from it, edits it and writes it back to
 * a storage file. The text is held three ways that must stay in step: strBuffer holds the whole
 * text, strArray holds that text split at '\n' (so lines keep any '\r'), and htProfile maps
 * section to a table of key to value. Open fills all three, and the getters and Get<T> read only
 * htProfile. SetProfileValue updates htProfile, edits strBuffer by position and re-splits it. Save
 * writes strArray out, and Encode/Decode escape '#' and ';' so values survive comment stripping.
 */
using Omniace.Views;
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;


namespace Omniace.Models
{
    public class Profile
    {
        /// <summary>
        /// Maps section name to a Hashtable of key to value; lookups are case-sensitive because
        /// neither table is given a comparer.
        /// </summary>
        private Hashtable htProfile = new Hashtable();
        /// <summary>
        /// Joining these lines back with '\n' reproduces strBuffer exactly, which Save relies on.
        /// </summary>
        private string[] strArray;
        /// <summary>
        /// Full profile text; SetProfileValue edits it by character offsets computed from strArray.
        /// </summary>
        private string strBuffer;
        private string ProfileName;

        /// <summary>
        /// Filled by ReadString with the lines of a file split at "\r\n"; nothing here parses it
        /// into htProfile.
        /// </summary>
        public string[] strReadString;

        public async Task<int> Open(StorageFile file)
        {
            // The result is always 0; callers only need to await completion.
            strBuffer = await FileIO.ReadTextAsync(file);

            strArray = strBuffer.Split('\n');

            // htProfile is not cleared first, so opening a second file on the same instance merges
            // into it, and a section name seen before throws from Hashtable.Add.
            MakeHtProfile();

            return 0;
        }

        public void Open(System.IO.StreamReader reader)
        {
            strBuffer = reader.ReadToEnd();

            strArray = strBuffer.Split('\n');

            MakeHtProfile();
        }

        private void MakeHtProfile()
        {
            int i;
            string strTemp;

            string strSection;
            string strKey;
            string strValue;

            // Keys that appear before the first section header go into this detached table and are
            // never reachable through htProfile.
            Hashtable htSection = new Hashtable();

            for (i = 0; i < strArray.Length; i++)
            {
                // Trimming drops the '\r' left by CRLF line ends as well as surrounding blanks.
                strTemp = strArray[i].Trim();

                if (strTemp.Length <= 0)
                    continue;

                // Branch order matters: any line containing '=' is treated as a key even when it
                // starts with '#' or ';', so "; a=b" becomes key "; a"; only comment lines without
                // '=' reach the empty comment branches.
                if ((strTemp.StartsWith("[")) && (strTemp.EndsWith("]")))
                {
                    //Section Line
                    strSection = strTemp.Substring(1, strTemp.Length - 2);

                    // A section header repeated in the file makes Add throw ArgumentException.
                    htProfile.Add(strSection, new Hashtable());

                    htSection = (Hashtable)htProfile[strSection];
                }
                else if (strTemp.IndexOf('=') != -1)
                {
                    //Key Line
                    strKey = strTemp.Substring(0, strTemp.IndexOf('=')).Trim();

                    // Example: "Port = 80 ; main" gives key "Port" and raw value " 80 ; main",
                    // which becomes "80" after the cut at the first ';' and the trim.
                    strValue = strTemp.Substring(strTemp.IndexOf('=') + 1, strTemp.Length - strTemp.IndexOf("=") - 1);

                    if (strValue.IndexOf(";") != -1)
                        strValue = strValue.Substring(0, strValue.IndexOf(";"));

                    strValue = strValue.Trim();

                    // A key repeated within one section throws ArgumentException.
                    htSection.Add(strKey, strValue);
                }
                else if (strTemp.StartsWith("#"))
                {
                    //Comment Line
                }
                else if (strTemp.StartsWith(";"))
                {
                    //Comment Line
                }
            }
        }
        public bool CheckContainsSection(string Section)
        {
            return htProfile.ContainsKey(Section);
        }

        public bool CheckContainsKey(string Section, string Key)
        {
            if ((htProfile.ContainsKey(Section)) && (((Hashtable)htProfile[Section]).ContainsKey(Key)))
            {
                return true;
            }

            return false;
        }

        public string GetProfileStringValue(string Section, string Key, string defaultValue)
        {
            if (htProfile.ContainsKey(Section))
            {
                Hashtable htSection = (Hashtable)htProfile[Section];

                if (htSection.ContainsKey(Key))
                {
                    // Only the string getter decodes; stored text still holds the \HSH and \SMCLN
                    // escapes written by SetProfileValue.
                    return Decode((string)htSection[Key]);
                }
            }

            return defaultValue;
        }

        public int GetProfileIntValue(string Section, string Key, int defaultValue)
        {
            if (htProfile.ContainsKey(Section))
            {
                Hashtable htSection = (Hashtable)htProfile[Section];

                if (htSection.ContainsKey(Key))
                {
                    int iValue;

                    // A missing section, a missing key or unparsable text all give defaultValue,
                    // so "abc" or "99999999999", which overflows int, returns the default.
                    if (Int32.TryParse((string)htSection[Key], out iValue))
                        return iValue;
                }
            }

            return defaultValue;
        }

        public uint GetProfileUIntValue(string Section, string Key, uint defaultValue)
        {
            if (htProfile.ContainsKey(Section))
            {
                Hashtable htSection = (Hashtable)htProfile[Section];

                if (htSection.ContainsKey(Key))
                {
                    uint uiValue;

                    if (UInt32.TryParse((string)htSection[Key], out uiValue))
                        return uiValue;
                }
            }

            return defaultValue;
        }

        public long GetProfileLongValue(string Section, string Key, long defaultValue)
        {
            if (htProfile.ContainsKey(Section))
            {
                Hashtable htSection = (Hashtable)htProfile[Section];

                if (htSection.ContainsKey(Key))
                {
                    long lValue;

                    if (Int64.TryParse((string)htSection[Key], out lValue))
                        return lValue;
                }
            }

            return defaultValue;
        }

        public ulong GetProfileULongValue(string Section, string Key, ulong defaultValue)
        {
            if (htProfile.ContainsKey(Section))
            {
                Hashtable htSection = (Hashtable)htProfile[Section];

                if (htSection.ContainsKey(Key))
                {
                    ulong ulValue;

                    if (UInt64.TryParse((string)htSection[Key], out ulValue))
                        return ulValue;
                }
            }

            return defaultValue;
        }

        public float GetProfileFloatValue(string Section, string Key, float defaultValue)
        {
            if (htProfile.ContainsKey(Section))
            {
                Hashtable htSection = (Hashtable)htProfile[Section];

                if (htSection.ContainsKey(Key))
                {
                    float fValue;

                    // Float, double and decimal parsing uses the current culture, so a decimal
                    // separator such as ',' or '.' is read according to the machine's settings.
                    if (float.TryParse((string)htSection[Key], out fValue))
                        return fValue;
                }
            }

            return defaultValue;
        }

        public double GetProfileDoubleValue(string Section, string Key, double defaultValue)
        {
            if (htProfile.ContainsKey(Section))
            {
                Hashtable htSection = (Hashtable)htProfile[Section];

                if (htSection.ContainsKey(Key))
                {
                    double dValue;

                    if (double.TryParse((string)htSection[Key], out dValue))
                        return dValue;
                }
            }

            return defaultValue;
        }

        public bool GetProfileBoolValue(string Section, string Key, bool defaultValue)
        {
            if (htProfile.ContainsKey(Section))
            {
                Hashtable htSection = (Hashtable)htProfile[Section];

                if (htSection.ContainsKey(Key))
                {
                    bool bValue;

                    // bool.TryParse accepts only "true" or "false" in any letter case; "1" or
                    // "yes" gives defaultValue.
                    if (bool.TryParse((string)htSection[Key], out bValue))
                        return bValue;
                }
            }

            return defaultValue;
        }

        public decimal GetProfileDecimalValue(string Section, string Key, decimal defaultValue)
        {
            if (htProfile.ContainsKey(Section))
            {
                Hashtable htSection = (Hashtable)htProfile[Section];

                if (htSection.ContainsKey(Key))
                {
                    decimal dValue;

                    if (decimal.TryParse((string)htSection[Key], out dValue))
                        return dValue;
                }
            }

            return defaultValue;
        }

        public T Get<T>()
        {
            // T needs a public parameterless constructor, and the values it sets act as defaults,
            // because each property's current value is passed as the default to the matching
            // getter. Properties of types not listed below, such as short or DateTime, keep their
            // constructed values.
            T result = (T)Activator.CreateInstance(typeof(T));
            PropertyInfo[] props = typeof(T).GetProperties();

            foreach (var prop in props)
            {
                if (prop.PropertyType == typeof(System.Int32))
                {
                    var Section = typeof(T).Name;
                    var Key = prop.Name;
                    System.Int32 t = GetProfileIntValue(Section, Key, (Int32)prop.GetValue(result));
                    prop.SetValue(result, t);
                }
                else if (prop.PropertyType == typeof(System.Int64))
                {
                    var Section = typeof(T).Name;
                    var Key = prop.Name;
                    System.Int64 t = GetProfileLongValue(Section, Key, (Int64)prop.GetValue(result));
                    prop.SetValue(result, t);
                }
                else if (prop.PropertyType == typeof(System.UInt64))
                {
                    var Section = typeof(T).Name;
                    var Key = prop.Name;
                    System.UInt64 t = GetProfileULongValue(Section, Key, (UInt64)prop.GetValue(result));
                    prop.SetValue(result, t);
                }
                else if (prop.PropertyType == typeof(float))
                {
                    var Section = typeof(T).Name;
                    var Key = prop.Name;
                    float t = GetProfileFloatValue(Section, Key, (float)prop.GetValue(result));
                    prop.SetValue(result, t);
                }
                else if (prop.PropertyType == typeof(System.Double))
                {
                    var Section = typeof(T).Name;
                    var Key = prop.Name;
                    System.Double t = GetProfileDoubleValue(Section, Key, (Double)prop.GetValue(result));
                    prop.SetValue(result, t);
                }
                else if (prop.PropertyType == typeof(bool))
                {
                    bool t = GetProfileBoolValue(typeof(T).Name, prop.Name, (bool)prop.GetValue(result));
                    prop.SetValue(result, t);
                }
                else if (prop.PropertyType == typeof(System.UInt32))
                {
                    System.UInt32 t = GetProfileUIntValue(typeof(T).Name, prop.Name, (UInt32)prop.GetValue(result));
                    prop.SetValue(result, t);
                }
                else if (prop.PropertyType == typeof(decimal))
                {
                    decimal t = GetProfileDecimalValue(typeof(T).Name, prop.Name, (decimal)prop.GetValue(result));
                    prop.SetValue(result, t);
                }
                else if (prop.PropertyType == typeof(string))
                {
                    var Section = typeof(T).Name;
                    var Key = prop.Name;
                    // A string property the constructor leaves null stays null when its key is
                    // missing.
                    prop.SetValue(result, GetProfileStringValue(typeof(T).Name, prop.Name, (string)prop.GetValue(result)));
                }
            }

            return result;
        }

        public void SetProfileValue(string Section, string Key, string Value)
        {
            StringBuilder strModify = new StringBuilder();

            int offset = 0;
            int flag = 0;

            // The value is escaped before it reaches both the table and the text, so a ';' in
            // Value is not cut off as a comment when the text is parsed again.
            Value = Encode(Value);

            // flag records which text edit follows: 0 when the section is new, 1 when the key
            // already exists in it, 2 when the section exists but the key does not.
            if (htProfile.ContainsKey(Section))
            {
                Hashtable htSection = (Hashtable)htProfile[Section];

                if (htSection.ContainsKey(Key))
                {
                    flag = 1;
                }
                else
                {
                    flag = 2;
                }

                htSection[Key] = Value;
            }
            else
            {
                flag = 0;
                htProfile.Add(Section, new Hashtable());

                ((Hashtable)htProfile[Section]).Add(Key, Value);
            }

            switch (flag)
            {
                case 0:  //Section, Key 둘다 없을 때
                    // Adds a line break first when the text does not end with one, so the new
                    // header starts on its own line.
                    if (!string.IsNullOrEmpty(strBuffer) && !strBuffer.EndsWith("\n"))
                        strBuffer = strBuffer + "\r\n";
                    strBuffer = strBuffer + "[" + Section + "]\r\n";
                    strBuffer = strBuffer + Key + "=" + Value + "\r\n";
                    strArray = strBuffer.Split('\n');
                    break;
                case 1:  //Section, Key 모두 있을 때
                    int flag2 = 0;
                    strModify.Append(strBuffer);

                    // offset tracks where the current line starts in strBuffer, adding 1 per line
                    // for the '\n' removed by Split.
                    foreach (string str in strArray)
                    {
                        if (str.IndexOf("[" + Section + "]") != -1)
                            flag2 = 1;

                        // The first line after the section header whose text before '=' is Key
                        // gets replaced.
                        if ((flag2 == 1) && (str.IndexOf('=') != -1) && (str.Substring(0, str.IndexOf('=')).Trim() == Key))
                        {
                            // Example: with "[A]\r\nx=1\r\n" and x set to 2, the header line moves
                            // offset to 5, the next line "x=1\r" matches, and "x=1" is replaced
                            // within positions 5 to 8, leaving its '\r' in place.
                            strModify.Replace(str.Trim(), Key + "=" + Value, offset, str.Length);
                            strBuffer = strModify.ToString();
                            break;
                        }
                        else
                        {
                            offset = offset + str.Length + 1;
                        }
                    }

                    break;
                case 2:  //Section만 있을 때

                    strModify.Append(strBuffer);

                    foreach (string str in strArray)
                    {
                        offset = offset + str.Length + 1;

                        // Header detection uses IndexOf, so the bracketed name counts wherever it
                        // appears in a line.
                        if (str.IndexOf("[" + Section + "]") != -1)
                        {
                            // offset already includes the header line and its '\n', so the new
                            // line goes directly below the header; with "[A]\r\nx=1" it is
                            // inserted at position 5.
                            strModify.Insert(offset, Key + "=" + Value + "\r\n");
                            strBuffer = strModify.ToString();
                            break;
                        }
                    }

                    break;
            }

            // Re-splitting keeps strArray in step with strBuffer for Save and for later calls.
            strArray = strBuffer.Split('\n');
        }

        public async Task WriteString(StorageFolder folderPath, string fileName, string strData, Encoding encoding)
        {
            // ReplaceExisting discards any earlier contents of the file.
            StorageFile file = await Utility.CreateFileAsyncRetry(folderPath, fileName, CreationCollisionOption.ReplaceExisting);

            // Registering the code-page provider makes legacy code-page encodings obtainable
            // through Encoding.GetEncoding.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            using (var stream = await file.OpenStreamForWriteAsync())
            {
                using (StreamWriter sw = new StreamWriter(stream, encoding))
                {
                    // WriteLineAsync appends a line terminator after strData.
                    await sw.WriteLineAsync(strData);
                }
            }
        }

        public async Task ReadString(StorageFile filePath)
        {
            // Any failure while reading is swallowed, leaving strReadString as it was before the
            // call.
            try
            {
                string buff = await FileIO.ReadTextAsync(filePath);
                strReadString = buff.Split("\r\n");
            }
            catch
            {

            }
        }

        public static string Encode(string text)
        {
            // Example: "a;b#c" becomes "a\SMCLNb\HSHc"; Decode reverses this.
            text = text.Replace("#", @"\HSH");
            text = text.Replace(";", @"\SMCLN");

            return text;
        }

        public static string Decode(string text)
        {
            text = text.Replace(@"\HSH", "#");
            text = text.Replace(@"\SMCLN", ";");

            return text;
        }

        public async Task Save(StorageFolder folderPath,string fileName)
        {
            string strSave;

            // A profile that was never opened or edited saves as an empty line.
            if (strArray == null)
                strSave = string.Empty;
            else
                strSave = string.Join("\n", strArray);

            StorageFile file = await Utility.CreateFileAsyncRetry(folderPath, fileName, CreationCollisionOption.ReplaceExisting);

            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            using (var stream = await file.OpenStreamForWriteAsync()) 
            {
                using (StreamWriter sw = new StreamWriter(stream, Encoding.UTF8))
                {
                    // WriteLineAsync adds one line terminator after the joined text.
                    await sw.WriteLineAsync(strSave);
                }
            }
        }
    }
}
