/*
 * Works like WebLauncher: the executable path is WebPath, a resource separator and MY_EXE, and the
 * arguments join the RLP and Web registry key formats filled from InitData. Before building the
 * path it calls fillMissingRlpPath on the launcher. It passes false as the fourth start argument.
 * A true result means startProgram returned 1. Every exception becomes a dialog and a false
 * result.
 */
using System;
using System.Windows.Forms;


using TelriVik;
using TelriVik.Launcher;
using TelriVikCom.MiwsExcept;
using TelriVikCom.ComConst;
using TelriVikCom.Initialize;


namespace AppLaunch
{
    /// <summary>
    /// Starts the program that lives in the web folder, passing the RLP and Web registry keys as
    /// arguments.
    /// </summary>
    class WebRegistryLauncher:AbAppExecute 
    {
        //  variable
        private String myArg = ResourceStrings.dz();

        //  const
        private static String MY_EXE = ResourceStrings.dy();

        //  delegation implement
        public override bool processStart()
        {
			return RegistryHelper.LaunchWebRegistry(this);
		}

        //  constructor
        public WebRegistryLauncher()
        {
        }

        /// <summary>
        /// Static wrappers with casts; RlpInitDataInstance and InitDataInstance return the same
        /// InitData singleton.
        /// </summary>
        internal class RegistryHelper
        {
            public RegistryHelper()
            {
            }
            internal static string JoinMessage(string first, string second) { return first + second; }

            internal static void WriteLog(object error, int level, string message) { ((MiwsException)error).NtLogOut(level, message); }

            internal static string JoinExecutablePath(string first, string second, string third) { return first + second + third; }

            internal static object RlpInitDataInstance() { return InitData.Instance; }

            internal static string RlpArgument(object data) { return ((InitData)data).ArgRegRLP; }

            internal static string FormatRlpKey(string format, object value) { return String.Format(format, value); }

            internal static object InitDataInstance() { return InitData.Instance; }

            internal static string WebRegArgument(object data) { return ((InitData)data).ArgRegWeb; }

            internal static string FormatWebRegistry(string format, object value) { return String.Format(format, value); }

            internal static string JoinArguments(string first, string second) { return first + second; }

            internal static DialogResult ShowOutModeResult(object error) { return ((MiwsException)error).NtOutwithMode(); }

            internal static string ExceptionMessageText(object error) { return ((Exception)error).Message; }

            internal static void SetExceptionParameter(object error, string message) { ((MiwsException)error).SetParameter(message); }

            internal static DialogResult ShowErrorOutcome(object error) { return ((MiwsException)error).NtErrOutWithDialog(); }

            internal static bool LaunchWebRegistry(object launcher)
            {
			    string exePath;
			    string arguments;
			    int result = 0;
			    // The cast requires a WebRegistryLauncher, because its myArg prefixes the error
			    // text.
			    MiwsException error = new MiwsException(JoinMessage(((WebRegistryLauncher)launcher).myArg, ResourceStrings.di()));
			    try
			    {
				    try
				    {
					    // The entry log comes before fillMissingRlpPath, so a failure there is
					    // still caught below and logged between the entry and exit lines.
					    WriteLog(error, 1, ResourceStrings.dd());
					    ((AbAppExecute)launcher).fillMissingRlpPath();
					    // The path is WebPath plus a separator from resources plus the file name,
					    // with no check that the file exists before the start call.
					    exePath = JoinExecutablePath(RegistrySettings.Instance.WebPath, ResourceStrings.dj(), WebRegistryLauncher.MY_EXE);
					    // Like WebLauncher, this skips the default-key check, so both registry
					    // keys are always concatenated with no separator between them.
					    arguments = JoinArguments(FormatRlpKey( RegistrySettings.RlpRegistryPath, RlpArgument(RlpInitDataInstance())), FormatWebRegistry( RegistrySettings.WebRegistryPath, WebRegArgument(InitDataInstance())));
					    result = ((AbAppExecute)launcher).startProgram(exePath, arguments, null,false,false);
				    }
				    catch(MiwsException miwsError)
				    {
					    // Shown through its output mode and swallowed; result stays 0.
					    ShowOutModeResult(miwsError);
				    }
				    catch(Exception otherError)
				    {
					    // Copies the foreign exception's message onto the prepared error, then
					    // shows the dialog.
					    SetExceptionParameter(error, ExceptionMessageText(otherError));
					    ShowErrorOutcome(error);
				    }
			    }
			    finally
			    {
				    WriteLog(error, 1, ResourceStrings.de());
			    }
			    // Any start result other than exactly 1, including the initial 0 left by an
			    // exception, returns false.
			    if ( result != 1) { return false;}
			    return true;
		    }
        }
    }
}
