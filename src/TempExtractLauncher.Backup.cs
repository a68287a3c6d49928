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
                MiwsException error = new MiwsException((string)(JoinStrings(((TempExtractLauncher)launcher).myArg, (string)(ResourceStrings.ee()))));
                try
                {
                    try
                    {
                        ((AbAppExecute)launcher).fillMissingRlpPath();
                        backupFolder = (string)(JoinFour(RegistrySettings.Instance.RlpPath, (string)(ResourceStrings.dj()), GetBackupFolder(), (string)(JoinStrings((string)(ResourceStrings.dj()), startTime.ToString("yyyyMMddHHmmss")))));
                        CreateFolder(backupFolder);
                        copyPath = (string)(JoinThree(backupFolder, (string)(ResourceStrings.dj()), FileNameOf(RegistrySettings.Instance.PackagePath)));
                        CopyFile(RegistrySettings.Instance.PackagePath, copyPath);
                        RegistrySettings.Instance.BatchPath = copyPath;
                        result = true;
                    }
                    catch (MiwsException miwsError)
                    {
                        ShowOutMode((object)(miwsError));
                    }
                    catch (Exception otherError)
                    {
                        SetExceptionParameter((object)(error), (string)(ExceptionMessage((object)(otherError))));
                        ShowErrorDialog((object)(error));
                    }
                }
                finally
                {
                    WriteLog(error, 1, (string)(ResourceStrings.de()));
                }
                return result;
            }
        }
    }
}
