/*
 * Picks which launcher runs by reading the mode string from the shared InitData singleton and
 * comparing it, in a fixed order, with the mode constants. The first match creates the matching
 * AbAppExecute subclass. If nothing matches, or an exception is thrown, the method returns null.
 * One MiwsException is created up front and does two jobs: it writes the entry and exit log lines,
 * and it carries the message of any unexpected exception into an error dialog. ModeHelper turns
 * each call into a one-line static wrapper.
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
    // examins the argument and creates an executable object
    class LauncherFactory
    {
        //  const
        private String MY_OWNER = ResourceStrings.df();

        //  constructor
        public LauncherFactory()
        {
        }

        //  examin
        public AbAppExecute CreateLauncher()
        {
			// Stays null when no mode matches or when an exception is thrown before assignment, so
			// callers must check the result for null.
			AbAppExecute launcher = null;
			// Created before the try so that the finally block can always log the exit, and so
			// that the catch for general exceptions has a MiwsException to put the message on.
			MiwsException error = new MiwsException(ModeHelper.JoinMessage(MY_OWNER, ResourceStrings.dc()));
			try
			{
				ModeHelper.WriteLog(error, 1, ResourceStrings.dd());

				// Each branch reads InitData.Instance and its mode again. The comparison is string
				// ==, so it is ordinal and exact: case or extra spaces do not match. Because this
				// is an else-if chain, the earlier branch wins if two mode constants ever held the
				// same value.
				if ( ModeHelper.IsLicenseMode( ModeHelper.CurrentMode( ModeHelper.CurrentInitData()), ModeHelper.LicenseMode()))
				{
					launcher = new WebLauncher();
				}
				else if ( ModeHelper.IsProgramDownloadMode( ModeHelper.CurrentMode( ModeHelper.CurrentInitData()), ModeHelper.ProgramDownloadMode()))
				{
					launcher = new WebAppLauncher();
				}
				else if ( ModeHelper.IsProfileDownloadMode( ModeHelper.CurrentMode( ModeHelper.CurrentInitData()), ModeHelper.ProfileDownloadMode()))
				{
					launcher = new WebRegistryLauncher();
				}
				else if ( ModeHelper.IsRipExeMode( ModeHelper.CurrentMode( ModeHelper.CurrentInitData()), ModeHelper.RipExeModeName()))
				{
					// RIPEXE mode uses the parameterless LicensedAppLauncher constructor, while
					// the printer-manager and profile-manager modes below pass false.
					launcher = new LicensedAppLauncher();
				}
				else if ( ModeHelper.IsPrinterManagerMode( ModeHelper.CurrentMode( ModeHelper.CurrentInitData()), ModeHelper.PrinterManagerMode()))
				{
					launcher = new LicensedAppLauncher(false);
				}
				else if ( ModeHelper.IsProfileManagerMode( ModeHelper.CurrentMode( ModeHelper.CurrentInitData()), ModeHelper.ProfileManagerMode()))
				{
					launcher = new LicensedAppLauncher(false);
				}
				else if ( ModeHelper.IsAgLicensePageMode( ModeHelper.CurrentMode( ModeHelper.CurrentInitData()), ModeHelper.AgLicensePageMode()))
				{
					launcher = new AgLicensePageLauncher();
				}
			}
			catch(MiwsException miwsError)
			{
				// A MiwsException raised inside is shown through its own output mode and not
				// rethrown, so the method still returns launcher (null unless it was already set).
				ModeHelper.ShowModeOutResult(miwsError);
			}
			catch(Exception otherError)
			{
				// Any other exception is also swallowed: its Message is copied onto the prepared
				// error, which then shows the dialog.
				ModeHelper.SetExceptionParameter(error, ModeHelper.ModeExceptionMessage(otherError));
				ModeHelper.ShowModeErrorDialog(error);
			}
			finally
			{
				// Pairs with the entry log line above and runs on every path, including the two
				// catch paths.
				ModeHelper.WriteLog(error, 1, ResourceStrings.de());
			}
			return launcher;
		}

        /// <summary>
        /// Static wrappers that cast their object parameters back to MiwsException, InitData or
        /// Exception; passing any other type throws InvalidCastException.
        /// </summary>
        internal class ModeHelper
        {
            public ModeHelper()
            {
            }
            internal static string JoinMessage(string first, string second) { return first + second; }

            internal static void WriteLog(object error, int level, string message) { ((MiwsException)error).NtLogOut(level, message); }

            internal static object CurrentInitData() { return InitData.Instance; }

            internal static string CurrentMode(object data) { return ((InitData)data).ModeMiws; }

            internal static string LicenseMode() { return TelriVikCom.ComConst.AbComConst.MODE_LICENSE; }
            /// <summary>
            /// String == compares values, so two nulls count as equal and a null mode never matches
            /// a non-null constant.
            /// </summary>
            internal static bool IsLicenseMode(string first, string second) { return first == second; }

            internal static string ProgramDownloadMode() { return TelriVikCom.ComConst.AbComConst.MODE_PROGRAMDL; }
            internal static bool IsProgramDownloadMode(string first, string second) { return first == second; }

            internal static string ProfileDownloadMode() { return TelriVikCom.ComConst.AbComConst.MODE_PROFILEDL; }
            internal static bool IsProfileDownloadMode(string first, string second) { return first == second; }

            internal static string RipExeModeName() { return TelriVikCom.ComConst.AbComConst.MODE_RIPEXE; }
            internal static bool IsRipExeMode(string first, string second) { return first == second; }

            internal static string PrinterManagerMode() { return TelriVikCom.ComConst.AbComConst.MODE_PRINTERMANAGER; }
            internal static bool IsPrinterManagerMode(string first, string second) { return first == second; }

            internal static string ProfileManagerMode() { return TelriVikCom.ComConst.AbComConst.MODE_PROFILEMANAGER; }
            internal static bool IsProfileManagerMode(string first, string second) { return first == second; }

            internal static string AgLicensePageMode() { return TelriVikCom.ComConst.AbComConst.MODE_AGLICENSEPAGE; }
            internal static bool IsAgLicensePageMode(string first, string second) { return first == second; }
            internal static DialogResult ShowModeOutResult(object error) { return ((MiwsException)error).NtOutwithMode(); }

            internal static string ModeExceptionMessage(object error) { return ((Exception)error).Message; }

            internal static void SetExceptionParameter(object error, string message) { ((MiwsException)error).SetParameter(message); }

            internal static DialogResult ShowModeErrorDialog(object error) { return ((MiwsException)error).NtErrOutWithDialog(); }
        }

	}
}
