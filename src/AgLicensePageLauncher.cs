/*
 * Builds the path and command line of a program in the web install folder and starts it without
 * waiting; processStart returns whether the start succeeded, and any exception is logged or shown
 * rather than passed on.
 */
using System;

using TelriVik.Launcher;
using TelriVikCom.MiwsExcept;
using TelriVikCom.Initialize;

namespace AppLaunch
{
    /// <summary>
    /// Starts the licence page program from the web folder (WebPath) with the RLP and Web registry
    /// keys, without waiting for it.
    /// </summary>
    class AgLicensePageLauncher : AbAppExecute
    {
        //  variable
        private String myArg = LauncherStrings.ej();

        //  const
        private static String MY_EXE = LauncherStrings.ei();

        public override bool processStart()
        {
            string exePath, arguments;
            int result = 0;
            MiwsException error = new MiwsException(myArg + LauncherStrings.di());
            try
            {
                error.NtLogOut(1, LauncherStrings.dd());
                exePath = RegistrySettings.Instance.WebPath + LauncherStrings.dj() + MY_EXE;
                // Each template receives a key name from the launcher's own command line, and the
                // two results are joined with nothing between them, so any separator has to be
                // part of the templates.
                arguments = String.Format(RegistrySettings.RlpRegistryPath, InitData.Instance.ArgRegRLP)
                    + String.Format(RegistrySettings.WebRegistryPath, InitData.Instance.ArgRegWeb);
                result = startProgram(exePath, arguments, null, false, false);
            }
            catch (MiwsException miwsError)
            {
                miwsError.NtOutwithMode();
            }
            catch (Exception otherError)
            {
                error.SetParameter(otherError.Message);
                error.NtErrOutWithDialog();
            }
            finally
            {
                error.NtLogOut(1, LauncherStrings.de());
            }
            // result stays 0 when an exception skipped startProgram or the program could not be
            // started, so every failure gives false.
            if (result != 1) { return false; }
            return true;
        }
    }
}
