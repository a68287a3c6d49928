using System.Resources;
using System.Globalization;
using System.Reflection;

namespace AppLaunch
{
    class HashedResourceManager : ResourceManager
    {
        protected override string GetResourceFileName(CultureInfo culture)
        {
            // The base resource file name is replaced by its hash, so the resource files must be
            // stored under the hashed names.
            return ComputeNameHash(base.GetResourceFileName(culture));
        }

        internal static string ComputeNameHash(string s)
        {
            char[] charArray = s.ToCharArray();
            uint hashCode = 0;
            for (int i = 0; i < charArray.Length; i++)
            {
                // Each character is XORed into the hash and then rotated right by one bit. For
                // "a", the result is 2147483696, and for "ab" 1073741865.
                hashCode = hashCode ^ charArray[i];
                hashCode = hashCode >> 1 | (hashCode & 1) << 31;
            }
            return hashCode.ToString();
        }

        public HashedResourceManager(string baseName, Assembly assembly) : base(baseName, assembly) { }
    }
}
