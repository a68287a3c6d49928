// Stand-in for the maker's common library: registry entries and the user's rights.
using System.Security.Principal;
using Microsoft.Win32;
using TelriVikCom.ComConst;
using TelriVikCom.NtComDll;

namespace TelriVikCom.RegFile
{
    public class RegFileAccess
    {
        /// <summary>
        /// True when the value exists under the key. The access level (the first argument) is
        /// the users' level, which needs no further right.
        /// </summary>
        public bool IsExistEntry(int accessLevel, uint root, string key, string name)
        {
            using (RegistryKey subKey = NtComDllCtrl.OpenKey(root, key, false))
            {
                return subKey != null && subKey.GetValue(name) != null;
            }
        }

        public int DelEntry(int accessLevel, uint root, string key, string name)
        {
            using (RegistryKey subKey = NtComDllCtrl.OpenKey(root, key, true))
            {
                if (subKey == null || subKey.GetValue(name) == null)
                {
                    return NtComDllCtrl.ERROR_FILE_NOT_FOUND;
                }
                subKey.DeleteValue(name);
                return AbComConst.NT_SUCCESS;
            }
        }

        public bool IsAdmin()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
