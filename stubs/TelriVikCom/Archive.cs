// Stand-in for the maker's package format: a package is a zip file.
using System;
using System.IO;
using System.IO.Compression;

namespace TelriVikCom.Archive
{
    public class RLArchive
    {
        /// <summary>
        /// Unpacks the package into the folder; false when it can't.
        /// </summary>
        public static bool UnCompress_rlarp(string package, string folder)
        {
            try
            {
                ZipFile.ExtractToDirectory(package, folder);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (InvalidDataException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
