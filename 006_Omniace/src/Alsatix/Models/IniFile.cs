/*
 * Reads INI-file values through the Win32 profile functions in kernel32 and maps one INI section
 * onto a new object by reflection. Read<T> creates T with its parameterless constructor. It uses
 * the type name as the section and each public property name as the key. Int properties go to
 * GetPrivateProfileInt with a default of 1, and every other property goes to
 * GetPrivateProfileString with an empty default. GetName turns a lambda such as () =>
 * settings.Port into the string "Port" for use as a key.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Text;
using System.Reflection;

namespace Omniace.Models
{
    public static class IniFile
    {
        private static class NativeMethods
        {
            [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
            internal static extern int GetPrivateProfileString(
            [In, MarshalAs(UnmanagedType.LPWStr)] string lpApplicationName,
            [In, MarshalAs(UnmanagedType.LPWStr)] string lpKeyName,
            [In, MarshalAs(UnmanagedType.LPWStr)] string lpDefault,
            [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder lpReturnedstring,
            int nSize,
            [In, MarshalAs(UnmanagedType.LPWStr)] string lpFileName
            );

            [DllImport("KERNEL32.DLL")]
            public static extern uint GetPrivateProfileInt(
               string lpAppName,
               string lpKeyName,
               int nDefault,
               string lpFileName);
        }

        public static string GetName<T>(Expression<Func<T>> e)
        {
            // Only a lambda whose body is a plain field or property access works; any other body
            // throws InvalidCastException at this cast.
            var member = (MemberExpression)e.Body;
            return member.Member.Name;
        }

        public static string GetIniStringValue(string path, string section, string key, string defaultValue)
        {
            // The returned value holds at most 255 characters, since the Win32 call truncates to
            // the buffer size minus the terminator.
            StringBuilder result = new StringBuilder(256);
            NativeMethods.GetPrivateProfileString(section, key, defaultValue, result, result.Capacity, path);

            return result.ToString();
        }

        public static int GetIniIntValue(string path, string section, string key, int defaultValue)
        {
            // The Win32 result is unsigned; the cast reinterprets it as int.
            return (int)NativeMethods.GetPrivateProfileInt(section, key, defaultValue, path);
        }

        public static T Read<T>(string path)
        {
            T result = (T)Activator.CreateInstance(typeof(T));
            PropertyInfo[] props = typeof(T).GetProperties();

            foreach (var prop in props)
            {
                if (prop.PropertyType == typeof(int))
                {
                    var Section = typeof(T).Name;
                    var Key = prop.Name;
                    int t = GetIniIntValue(path, Section, Key, 1);
                    prop.SetValue(result, t);
                }

                else
                {
                    var Section = typeof(T).Name;
                    var Key = prop.Name;
                    prop.SetValue(result, GetIniStringValue(path, Section, Key, string.Empty));
                }
            }

            return result;
        }
    }
}
