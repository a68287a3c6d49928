/*
 * processStart builds the program path from WebPath, the separator and a file name set once by the
 * static constructor, and reports success only when startProgram returns 1. Errors are written
 * through a MiwsException named from the instance's ClassName.
 */
using System;
using System.Windows.Forms;

using TelriVik.Launcher;
using TelriVikCom.MiwsExcept;
using TelriVikCom.ComConst;
using TelriVikCom.Initialize;
using TelriVikCom.NtComDll;
using TelriVikCom.Localize;
using TelriVikCom.RegFile;
using TelriVikCom.Archive;
using AppLaunch;

namespace AppLaunch
{
    /// <summary>
    /// Starts the setup program from the web folder, passing the formatted RLP and web registry
    /// paths.
    /// </summary>
    class WebAppLauncher : AbAppExecute
    {
        private string ClassName;
        /// <summary>
        /// Shared by all instances; the static constructor fills it before any instance is used.
        /// </summary>
        private static string ExeFileName;
        public override bool processStart()
        {

/*
			* 変数宣言
			 **/
			TelriVikCom.MiwsExcept.MiwsException miwsExceptObj 
				= new TelriVikCom.MiwsExcept.MiwsException( this.ClassName + LauncherStrings.di() );
            string setupArgCommon;
            string setupExePath;
            int rltmp = 0;

			try
			{
                miwsExceptObj.NtLogOut(1, LauncherStrings.dd());

				/******** 引数作成 ************/
				setupExePath = RegistrySettings.Instance.WebPath + LauncherStrings.dj() + ExeFileName;
				// The two formatted paths are joined with no separator between them.
				setupArgCommon = String.Format(RegistrySettings.RlpRegistryPath, InitData.Instance.ArgRegRLP) + String.Format(RegistrySettings.WebRegistryPath, InitData.Instance.ArgRegWeb);

				// No working folder is passed here.
				rltmp = startProgram(setupExePath, setupArgCommon, null, false, false);

			}
			catch (TelriVikCom.MiwsExcept.MiwsException exc)
			{
				exc.NtOutwithMode();
			}
			catch (Exception exc)
			{
				miwsExceptObj.SetParameter( exc.Message );
				miwsExceptObj.NtErrOutWithDialog();
			}
			finally
	        {
				/***
				 * 終了ログ出力
				 **/
				miwsExceptObj.NtLogOut(1, LauncherStrings.de());
	        }

            // Any caught exception leaves rltmp at 0, so the method returns false.
            if (rltmp != 1)
            {
                return false;
            }
            return true;
        }

        public WebAppLauncher( )
        {
            this.ClassName = LauncherStrings.eh();
        }

        static WebAppLauncher( )
        {
            ExeFileName = LauncherStrings.eg();
        }
    }
}
