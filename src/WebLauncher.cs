/*
 * Starts the program found at WebPath plus a resource separator plus MY_EXE. The command line
 * joins two formatted keys taken from InitData: the RLP key in RlpRegistryPath and the Web key in
 * WebRegistryPath. processStart returns true only when startProgram returns 1. Exceptions are
 * shown in a dialog and result in false.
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
    /// Starts the program in the web folder with both registry keys. It differs from
    /// WebRegistryLauncher only in the fourth start argument and in skipping the
    /// fillMissingRlpPath() call.
    /// </summary>
    class WebLauncher:AbAppExecute 
    {
        //  variable
        private String myArg = ResourceStrings.dh();

        //  const
        private static String MY_EXE = ResourceStrings.dg();

        //  delegation implement
        public override bool processStart()
        {
			return WebHelper.LaunchWebProgram(this);
		}

        //  constructor
        public WebLauncher()
        {
        }

        /// <summary>
        /// Static wrappers with casts; the two InitData accessors return the same singleton.
        /// </summary>
        internal class WebHelper
        {
            public WebHelper()
            {
            }
            internal static string JoinMessage(string first, string second) { return first + second; }

            internal static void WriteLog(object error, int level, string message) { ((MiwsException)error).NtLogOut(level, message); }

            internal static string JoinExecutablePath(string first, string second, string third) { return first + second + third; }

            internal static object RlpInitDataInstance() { return InitData.Instance; }

            internal static string RlpArgument(object data) { return ((InitData)data).ArgRegRLP; }

            internal static string FormatRlpKey(string format, object value) { return String.Format(format, value); }

            internal static object WebInitDataInstance() { return InitData.Instance; }

            internal static string WebRegArgumentOf(object data) { return ((InitData)data).ArgRegWeb; }

            internal static string FormatWebRegistry(string format, object value) { return String.Format(format, value); }

            internal static string JoinArguments(string first, string second) { return first + second; }

            internal static DialogResult ShowWebOutMode(object error) { return ((MiwsException)error).NtOutwithMode(); }

            internal static string WebExceptionMessage(object error) { return ((Exception)error).Message; }

            internal static void SetExceptionParameter(object error, string message) { ((MiwsException)error).SetParameter(message); }

            internal static DialogResult ShowWebErrorDialog(object error) { return ((MiwsException)error).NtErrOutWithDialog(); }

            internal static bool LaunchWebProgram(object launcher)
            {
			    string exePath, arguments;
			    int result = 0;
			    // Uses this launcher's myArg as the error prefix, so the object passed in must be
			    // a WebLauncher or the cast throws.
			    MiwsException error = new MiwsException(JoinMessage(((WebLauncher)launcher).myArg, ResourceStrings.di()));
			    try
			    {
				    try
				    {
					    WriteLog(error, 1, ResourceStrings.dd());
					    // WebPath comes from the shared settings, so it must be set before this
					    // runs. A null value concatenates as empty, which leaves a relative path.
					    exePath = JoinExecutablePath(RegistrySettings.Instance.WebPath, ResourceStrings.dj(), WebLauncher.MY_EXE);
					    // Uses the raw formats without the default-key check in
					    // RegistrySettings.BuildRlpPath and BuildWebPath, so both keys are always
					    // passed. For example, formats "a{0}" and "b{0}" with arguments "x" and
					    // "y" give "axby", since no separator is added.
					    arguments = JoinArguments(FormatRlpKey( RegistrySettings.RlpRegistryPath, RlpArgument(RlpInitDataInstance())), FormatWebRegistry( RegistrySettings.WebRegistryPath, WebRegArgumentOf(WebInitDataInstance())));
					    result = ((AbAppExecute)launcher).startProgram(exePath,arguments, null,true,false);
				    }
				    catch(MiwsException miwsError)
				    {
					    // A MiwsException from the start call is shown through its output mode and
					    // swallowed, leaving result at 0.
					    ShowWebOutMode(miwsError);
				    }
				    catch(Exception otherError)
				    {
					    // Any other exception's message is moved onto the prepared error before
					    // the dialog is shown.
					    SetExceptionParameter(error, WebExceptionMessage(otherError));
					    ShowWebErrorDialog(error);
				    }
			    }
			    finally
			    {
				    WriteLog(error, 1, ResourceStrings.de());
			    }
			    // Only a return value of exactly 1 counts as success; 0 or any other value returns
			    // false.
			    if ( result != 1) { return false;}
			    return true;
		    }
        }
    }

}
