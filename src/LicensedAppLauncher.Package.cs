using System;
using System.IO;

using TelriVikCom.MiwsExcept;

namespace AppLaunch
{
    partial class LicensedAppLauncher
    {
        /// <summary>
        /// True when the source argument names a package file that exists and it was unpacked;
        /// then the extraction launcher takes over. False starts the RIP program directly.
        /// </summary>
        private bool unCompressSourcePackage()
        {
            bool r_bool = false;

            TelriVikCom.MiwsExcept.MiwsException miwsExceptObj
                = new TelriVikCom.MiwsExcept.MiwsException(ClassName + LauncherStrings.ff());

            try
            {
                miwsExceptObj.NtLogOut(1, LauncherStrings.dd());

                if (File.Exists(COPY_SOURCE_FOLDER) && unCompressPackage(COPY_SOURCE_FOLDER))
                {
                    r_bool = true;
                }
            }
            catch (TelriVikCom.MiwsExcept.MiwsException exc)
            {
                exc.NtOutwithMode();
            }
            catch (Exception exc)
            {
                miwsExceptObj.SetParameter(exc.Message);
                miwsExceptObj.NtErrOutWithDialog();
            }
            finally
            {
                miwsExceptObj.NtLogOut(1, LauncherStrings.de());
            }
            return r_bool;
        }
    }
}
