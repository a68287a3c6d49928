// Stand-in for the maker's native helper library: registry reads and the launch token.
using System;
using System.Text;
using Microsoft.Win32;
using TelriVikCom.ComConst;

namespace TelriVikCom.NtComDll
{
    public class NtComDllCtrl
    {
        internal const int ERROR_FILE_NOT_FOUND = 2;
        internal const int ERROR_MORE_DATA = 234;

        /// <summary>
        /// Reads a string value into the buffer. The value and its terminator must fit the
        /// buffer's capacity.
        /// </summary>
        public static int GetSzEntry(uint root, string key, string name, StringBuilder value)
        {
            using (RegistryKey subKey = OpenKey(root, key, false))
            {
                string text = subKey == null ? null : subKey.GetValue(name) as string;
                if (text == null)
                {
                    return ERROR_FILE_NOT_FOUND;
                }
                if (text.Length >= value.Capacity)
                {
                    return ERROR_MORE_DATA;
                }
                value.Length = 0;
                value.Append(text);
                return AbComConst.NT_SUCCESS;
            }
        }

        public static bool IsExistKey(uint root, string key)
        {
            using (RegistryKey subKey = OpenKey(root, key, false))
            {
                return subKey != null;
            }
        }

        /// <summary>
        /// A fresh token for each launch.
        /// </summary>
        public static void GetRlArgKey(StringBuilder key)
        {
            key.Append(Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// The key under the root, or null when there is no such key or no key was named.
        /// </summary>
        internal static RegistryKey OpenKey(uint root, string key, bool writable)
        {
            if (key == null)
            {
                return null;
            }
            return RegistryKey.OpenBaseKey((RegistryHive)unchecked((int)root), RegistryView.Default).OpenSubKey(key, writable);
        }
    }
}
