/*
 * Finds an executable by recursive search under an unzip folder inside the user's temp directory.
 * It then builds a command line from the seven RegistrySettings pieces and starts the program
 * through AbAppExecute.startProgram. processStart reports success only when startProgram returns
 * 1. processFinish then deletes the file at RegistrySettings.PackagePath if it exists. Errors are
 * shown through MiwsException dialogs and become a false result instead of propagating.
 * initializeApp delegates to ExtractHelper.InitializeApp.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

using TelriVik;
using TelriVik.Launcher;
using TelriVikCom.MiwsExcept;

namespace AppLaunch
{
    partial class TempExtractLauncher:AbAppExecute
    {
        //  variable
        private String myArg = ResourceStrings.eb();
        //  const
        private static String MY_EXE = ResourceStrings.ea();
        //  delegation implement
        public override bool initializeApp()
        {
			return ExtractHelper.InitializeApp(this);
		}

		public override bool processStart()
        {
			return ExtractHelper.ExtractAndRun(this);
		}

		public override void processFinish()
        {
			// Relies on the shared PackagePath. File.Exists returns false for null or empty, so
			// nothing is deleted when the path was never set.
			ExtractHelper.CleanupTempFile(this);
		}

	    internal partial class ExtractHelper
	    {
            public ExtractHelper()
            {
            }
            internal static System.DateTime CurrentTime() { return System.DateTime.Now; }

            internal static string JoinStrings(string first, string second) { return first + second; }

            internal static string GetBackupFolder() { return TelriVikCom.ComConst.AbComConst.BACKUP_PROGRAM_FOLDER; }

            internal static string JoinFour(string first, string second, string third, string fourth) { return first + second + third + fourth; }

            internal static object CreateFolder(string path) { return System.IO.Directory.CreateDirectory(path); }

            internal static string FileNameOf(string path) { return System.IO.Path.GetFileName(path); }

            internal static string JoinThree(string first, string second, string third) { return first + second + third; }

            internal static void CopyFile(string source, string destination) { System.IO.File.Copy(source, destination); }

            internal static DialogResult ShowOutMode(object error) { return ((MiwsException)error).NtOutwithMode(); }

            internal static string ExceptionMessage(object error) { return ((Exception)error).Message; }

            internal static void SetExceptionParameter(object error, string message) { ((MiwsException)error).SetParameter(message); }

            internal static DialogResult ShowErrorDialog(object error) { return ((MiwsException)error).NtErrOutWithDialog(); }

            internal static void WriteLog(object error, int level, string message) { ((MiwsException)error).NtLogOut(level, message); }

            internal static string JoinText(string first, string second) { return first + second; }

            internal static object EntryAssembly() { return Assembly.GetEntryAssembly(); }

            internal static string AssemblyLocation(object assembly) { return ((System.Reflection.Assembly)assembly).Location; }

            internal static string TempFolderPath() { return System.IO.Path.GetTempPath(); }

            internal static string UnzipTempFolder() { return TelriVikCom.ComConst.AbComConst.UNZIP_TEMP_FOLDER; }

            internal static string JoinFolderPath(string first, string second) { return first + second; }

            internal static string[] FindFiles(string path, string pattern, System.IO.SearchOption option) { return System.IO.Directory.GetFiles(path, pattern, option); }

            internal static int ErrorOutMode() { return MiwsException.OUT_MODE_ERROUT; }

            internal static void SetExceptionCode(object error, int mode, string message) { ((MiwsException)error).SetParameter(mode, message); }

            internal static string RipExeMode() { return TelriVikCom.ComConst.AbComConst.MODE_RIPEXE; }

            internal static string JoinPathParts(string first, string second) { return first + second; }

            internal static string FormatText(string format, object value) { return String.Format(format, value); }

            internal static string ConcatAll(string[] parts) { return String.Concat(parts); }

            internal static DialogResult ExitModeDialogResult(object error) { return ((MiwsException)error).NtOutwithMode(); }

            internal static string ExceptionText(object error) { return ((Exception)error).Message; }

            internal static void SetExceptionText(object error, string message) { ((MiwsException)error).SetParameter(message); }

            internal static DialogResult ShowErrorPrompt(object error) { return ((MiwsException)error).NtErrOutWithDialog(); }

            internal static bool FileExists(string path) { return System.IO.File.Exists(path); }

            internal static void DeleteFile(string path) { System.IO.File.Delete(path); }

            /// <summary>
            /// Returns true only when startProgram returns exactly 1. result starts at 0, so any
            /// exception, including a failed search, gives false.
            /// </summary>
            internal static bool ExtractAndRun(object launcher)
            {
			    string unzipFolder;
			    string entryLocation;
			    string suffix;
			    string tertiaryPath;
			    string secondaryPath;
			    string batPath;
			    string regPaths;
			    string regKey;
			    string arguments;
			    string exePath;
			    int result = 0;
			    // The cast requires the argument to be a TempExtractLauncher, because myArg is
			    // read from that instance to prefix the error text.
			    MiwsException error = new MiwsException(JoinText(((TempExtractLauncher)launcher).myArg, ResourceStrings.di()));
			    try
			    {
				    try
				    {
					    WriteLog(error, 1, ResourceStrings.dd());
					    entryLocation = AssemblyLocation(EntryAssembly());
					    // Path.GetTempPath ends with a directory separator, so the folder constant
					    // is appended with no separator of its own.
					    unzipFolder = JoinFolderPath(TempFolderPath(), UnzipTempFolder());
					    // Searches every subdirectory for MY_EXE as a search pattern. A missing
					    // unzip folder makes Directory.GetFiles throw, and the general catch below
					    // handles that.
					    string[] found = FindFiles( unzipFolder, TempExtractLauncher.MY_EXE, SearchOption.AllDirectories);
					    // No match: the error is set to error-out mode with its message and
					    // thrown. The MiwsException catch below then shows it, so the result stays
					    // 0.
					    if ( found.Length <= 0)
					    {
						    SetExceptionCode(error, ErrorOutMode(), ResourceStrings.ec());
						    throw error;
					    }
					    // Only the first match is used, and Directory.GetFiles does not specify an
					    // order when several copies exist.
					    exePath = found[0];
					    regKey = RegistrySettings.Instance.FormatRegKey(RipExeMode());
					    // Either half can be empty when its registry argument equals the default
					    // key, so this part may be empty as a whole.
					    regPaths = JoinPathParts(RegistrySettings.Instance.BuildRlpPath(), RegistrySettings.Instance.BuildWebPath());
					    batPath = RegistrySettings.Instance.BuildBatPath();
					    // BatchPath is an instance property that must be set beforehand; a null
					    // value fills the format with an empty string.
					    secondaryPath = RegistrySettings.Instance.BuildSecondaryPath(RegistrySettings.Instance.BatchPath);
					    tertiaryPath = RegistrySettings.Instance.BuildTertiaryPath(ResourceStrings.ed());
					    // Puts the entry assembly's file location, the path of the running
					    // launcher, into ExecutableSuffix.
					    suffix = FormatText( RegistrySettings.ExecutableSuffix, entryLocation);
					    // The array order fixes the command-line order: reg key, batch, registry
					    // paths, secondary, tertiary, suffix, final argument. String.Concat adds
					    // no separators, so any spacing has to come from the formats themselves.
					    string[] parts = new string[7];
					    parts[0] = regKey;
					    parts[1] = batPath;
					    parts[2] = regPaths;
					    parts[3] = secondaryPath;
					    parts[4] = tertiaryPath;
					    parts[5] = suffix;
					    parts[6] = RegistrySettings.FinalArgument;
					    arguments = ConcatAll(parts);
					    result = ((AbAppExecute)launcher).startProgram(exePath, arguments, null, false, false);
				    }
				    catch(MiwsException miwsError)
				    {
					    // Also receives the error thrown for an empty search, which is displayed
					    // through its own output mode.
					    ExitModeDialogResult(miwsError);
				    }
				    catch(Exception otherError)
				    {
					    SetExceptionText(error, ExceptionText(otherError));
					    ShowErrorPrompt(error);
				    }
			    }
			    finally
			    {
				    // Pairs with the entry log line written at the start of the inner try and runs
				    // on every path.
				    WriteLog(error, 1, ResourceStrings.de());
			    }
			    if ( result != 1) { return false;}
			    return true;
		    }

            internal static void CleanupTempFile(object launcher)
            {
			    if ( FileExists( RegistrySettings.Instance.PackagePath))
			    {
				    DeleteFile( RegistrySettings.Instance.PackagePath);
			    }
		    }
	    }
    }

}
