/*
 * Makes a time-stamped backup copy of the package: it fills a missing RIP folder from the web
 * folder, builds the backup path, creates the folder, copies the package and records the copy's
 * path.
 */
using System;

using TelriVik;
using TelriVik.Launcher;
using TelriVikCom.MiwsExcept;

namespace AppLaunch
{
    partial class TempExtractLauncher
    {
        internal partial class ExtractHelper
        {
            /// <summary>
            /// Copies the package into a new folder, named by the current time, under the backup
            /// folder of the RIP folder, and records the copy's path in RegistrySettings.BatchPath.
            /// Returns false, after showing the error, when the copy fails.
            /// </summary>
            internal static bool InitializeApp(object launcher)
            {
                string backupFolder;
                string copyPath;
                bool result = false;
                System.DateTime startTime = CurrentTime();
                // The cast happens before the try blocks, so a launcher of another type throws an
                // InvalidCastException that this method does not catch.
                MiwsException error = new MiwsException(JoinStrings(((TempExtractLauncher)launcher).myArg, ResourceStrings.ee()));
                try
                {
                    try
                    {
                        ((AbAppExecute)launcher).fillMissingRlpPath();
                        // The stamp uses a 24-hour clock to the second (14 digits), so two runs in
                        // the same second build the same path.
                        backupFolder = JoinFour(RegistrySettings.Instance.RlpPath, ResourceStrings.dj(), GetBackupFolder(), JoinStrings(ResourceStrings.dj(), startTime.ToString("yyyyMMddHHmmss")));
                        CreateFolder(backupFolder);
                        copyPath = JoinThree(backupFolder, ResourceStrings.dj(), FileNameOf(RegistrySettings.Instance.PackagePath));
                        CopyFile(RegistrySettings.Instance.PackagePath, copyPath);
                        // Set only after CopyFile has returned, so a failed copy leaves BatchPath
                        // as it was.
                        RegistrySettings.Instance.BatchPath = copyPath;
                        result = true;
                    }
                    catch (MiwsException miwsError)
                    {
                        ShowOutMode(miwsError);
                    }
                    catch (Exception otherError)
                    {
                        SetExceptionParameter(error, ExceptionMessage(otherError));
                        ShowErrorDialog(error);
                    }
                }
                finally
                {
                    // The outer finally logs the exit line even when a catch block itself throws.
                    WriteLog(error, 1, ResourceStrings.de());
                }
                return result;
            }
        }
    }
}
