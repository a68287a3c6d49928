/*
 * Prepares and starts a licensed program in two steps, and initializeApp must run before
 * processStart. initializeApp splits the batch argument into a source folder value and the
 * remaining arguments. It stores both in fields for processStart, loads three resource sets and
 * records in RegistrySettings.Instance.IsReady whether the license check passed or was skipped.
 * processStart runs a WebLauncher first when IsReady is false. It then either hands control to a
 * TempExtractLauncher when unCompressSourcePackage succeeds, or builds a command line and starts
 * the program under RlpPath itself. initializeApp, processStart and the argument and package
 * helpers log entry and exit through their own MiwsException object and report errors through it
 * instead of throwing to the caller.
 */
using System;
using System.Text;
using TelriVik.Launcher;
using System.Windows.Forms;
using System.IO;

using TelriVikCom.MiwsExcept;
using TelriVikCom.ComConst;
using TelriVikCom.Properties.Resource;
using TelriVikCom.Initialize;
using TelriVikCom.License.Confirm;
using TelriVikCom.NtComDll;
using TelriVikCom.Localize;
using TelriVikCom.RegFile;
using TelriVikCom.Archive;

namespace AppLaunch
{
    partial class LicensedAppLauncher : AbAppExecute
    {

        /// <summary>
        /// Prefix of the name given to each MiwsException object this class creates; a per-method
        /// suffix from LauncherStrings is appended.
        /// </summary>
        private string ClassName;
        /// <summary>
        /// Value of the batch argument item whose key matched in getArgumentInfo, or null when none
        /// matched; processStart appends it to RlpPath to form the program path.
        /// </summary>
        private string COPY_SOURCE_FOLDER;
        /// <summary>
        /// All other batch argument items rejoined with the separator, or null when there were
        /// none; it leads the command line built in processStart.
        /// </summary>
        private string REST_ARGUMENTS;
        /// <summary>
        /// When true, initializeApp asks ConfirmLicense for the result; when false it marks IsReady
        /// true without checking.
        /// </summary>
        private bool pr_licenseCheck_ExitFlg;

        /// <summary>
        /// The default constructor keeps the license check on.
        /// </summary>
        public LicensedAppLauncher()
        {
            ClassName = LauncherStrings.fe();
            pr_licenseCheck_ExitFlg = true;
        }
        /// <summary>
        /// Passing false makes initializeApp skip the license check and treat the license as ready.
        /// </summary>
        public LicensedAppLauncher( bool pr_licenseCheck )
        {
            ClassName = LauncherStrings.fe();
            pr_licenseCheck_ExitFlg = true;
            pr_licenseCheck_ExitFlg = pr_licenseCheck;
        }


        /// <summary>
        /// Returns true only when the arguments parsed and all three resource setups succeeded; any
        /// failure is output before false is returned. The fields filled here are read by
        /// processStart.
        /// </summary>
        public override bool initializeApp()
        {
            bool r_bool = false;
            PropResourceIO LangResObj = new PropResourceIO();
			String src_folder,rest_arguments;

			TelriVikCom.MiwsExcept.MiwsException miwsExceptObj 
				= new TelriVikCom.MiwsExcept.MiwsException( this.ClassName + LauncherStrings.ee() );
            try
            {
                miwsExceptObj.NtLogOut(1, LauncherStrings.dd());

				/***
				 * 引数取得
				 **/
				if( !getArgumentInfo( InitData.Instance.ArgBat, out src_folder, out rest_arguments )){
					// getArgumentInfo has already reported its own error, so nothing more is
					// output here; the finally block still writes the exit log.
					return r_bool;
				}

				COPY_SOURCE_FOLDER = src_folder;
				REST_ARGUMENTS = rest_arguments;

				/***
				 * リソース情報をセットアップ
				 **/
				if( !LangResObj.SetupPropCopyCat(  )){
					// The exception is set to error-output mode, thrown and caught below, where
					// NtOutwithMode writes it; each setup step follows the same pattern.
					miwsExceptObj.SetParameter( MiwsException.OUT_MODE_ERROUT , LauncherStrings.ey() );
					throw miwsExceptObj;
				}

				if( !LangResObj.SetupPropRipPrn(InitData.Instance.RegRLP)){
					miwsExceptObj.SetParameter( MiwsException.OUT_MODE_ERROUT , LauncherStrings.fc() );
					throw miwsExceptObj;
				}

				if( !LangResObj.SetupPropRipCut(InitData.Instance.RegRLP)){
					miwsExceptObj.SetParameter( MiwsException.OUT_MODE_ERROUT , LauncherStrings.fd() );
					throw miwsExceptObj;
				}

				ConfirmLicense objCheck = new ConfirmLicense();
				if (pr_licenseCheck_ExitFlg)
				{
					// IsReady is process-wide state that processStart reads later to decide
					// whether WebLauncher runs first.
					RegistrySettings.Instance.IsReady = objCheck.IsLicense();
				}
                else
                {
					RegistrySettings.Instance.IsReady = true;
                }

                r_bool = true;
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
				/***
				 * 終了ログ出力
				 **/
				miwsExceptObj.NtLogOut(1, LauncherStrings.de());
            }
			return r_bool;
        }

        /// <summary>
        /// Returns true only when the final launch call reports 1, or the extraction launcher
        /// started its program.
        /// </summary>
        public override bool processStart()
        {

            /***
             * 変数宣言
             **/
            String strArg,work_folder,ToFile ;
            String argKey = null;
            OperatingSystem osInfoObj = null;
            RegFileAccess reggeti_obj = null;
            AbAppExecute webApp = null;
            TempExtractLauncher newApp=null;
            PropResourceIO LangResObj;
            int rltmp = 0;

			TelriVikCom.MiwsExcept.MiwsException miwsExceptObj 
				= new TelriVikCom.MiwsExcept.MiwsException( this.ClassName + LauncherStrings.di() );
            try
            {
                miwsExceptObj.NtLogOut(1, LauncherStrings.dd());

                /***
                 * OSバージョン情報取得
                 **/
                osInfoObj = System.Environment.OSVersion;

                // A false IsReady means the license was not confirmed: WebLauncher runs first and
                // its failure aborts, then the resources are loaded again before continuing.
                if( !RegistrySettings.Instance.IsReady ){

                    webApp = new WebLauncher();
                    if( !webApp.processStart() ){
						miwsExceptObj.SetParameter( MiwsException.OUT_MODE_ERROUT , LauncherStrings.ex() );
						throw miwsExceptObj;
                    }
                
					/***
					* リソースのセットアップ
					*/
                    LangResObj = new PropResourceIO();

					/***
					 * リソース情報をセットアップ
					 **/
					if( !LangResObj.SetupPropCopyCat(  )){
						miwsExceptObj.SetParameter( MiwsException.OUT_MODE_ERROUT , LauncherStrings.ey() );
						throw miwsExceptObj;
					}

					if( !LangResObj.SetupPropRipPrn(InitData.Instance.RegRLP)){
						miwsExceptObj.SetParameter( MiwsException.OUT_MODE_ERROUT , LauncherStrings.ez() );
						throw miwsExceptObj;
					}

					if( !LangResObj.SetupPropRipCut(InitData.Instance.RegRLP)){
						miwsExceptObj.SetParameter( MiwsException.OUT_MODE_ERROUT , LauncherStrings.fa() );
						throw miwsExceptObj;
					}
				}

                // When unCompressSourcePackage succeeds, TempExtractLauncher takes over the
                // launch; otherwise the program under RlpPath is started directly.
                if (unCompressSourcePackage())
                {
                    newApp = new TempExtractLauncher();

                    /***
                    * 対象プログラムの初期化
                    */
                    if (!newApp.initializeApp())
                    {
                        // 初期設定の異常
                        miwsExceptObj.SetParameter(MiwsException.OUT_MODE_ERROUT, LauncherStrings.fb());
                        throw miwsExceptObj;
                    }

					/***
					* アプリケーションの起動
					*/
					if (!newApp.processStart())
					{
                        miwsExceptObj.SetParameter(MiwsException.OUT_MODE_ERROUT, LauncherStrings.fb());
                        throw miwsExceptObj;
                    }
                    // Records success with the same value startProgram returns on success below,
                    // so both paths share the check at the end.
                    rltmp = 1;
                }
                else
                {
                    // Runs before RlpPath is read, which the two paths below depend on.
                    fillMissingRlpPath();

                    // Program path is RlpPath, a separator, then the value taken from the source
                    // folder argument.
                    ToFile = RegistrySettings.Instance.RlpPath + LauncherStrings.dj() + COPY_SOURCE_FOLDER;
                    work_folder = RegistrySettings.Instance.RlpPath + LauncherStrings.dj();
                    getArgKey(ref argKey);

                    // Example: with rest arguments A, separator S, formatted RLP path P and key K,
                    // the line becomes A+S+P+K+S, followed by the group flag added below; a null
                    // REST_ARGUMENTS concatenates as empty, so the line then begins with S.
                    strArg = REST_ARGUMENTS + LauncherStrings.et()
                        + String.Format(RegistrySettings.RlpRegistryPath, InitData.Instance.ArgRegRLP)
                        + argKey + LauncherStrings.et();

                    reggeti_obj = new RegFileAccess();
                    // The group flag depends on the mode. RIPEXE picks admin on OS version 5.1 or
                    // when IsAdmin reports true, and users otherwise. PRINTERMANAGER always picks
                    // admin, and any other mode picks users.
                    if (InitData.Instance.ModeMiws == AbComConst.MODE_RIPEXE)
                    {
                        if (osInfoObj.Version.Major == 5 && osInfoObj.Version.Minor == 1)
                        {
                            strArg = strArg + String.Format(RegistrySettings.AuxiliaryValueTwo, AbComConst.RLP_ARG_G_ADMIN);
                        }
                        else if (reggeti_obj.IsAdmin())
                        {
                            strArg = strArg + String.Format(RegistrySettings.AuxiliaryValueTwo, AbComConst.RLP_ARG_G_ADMIN);
                        }
                        else
                        {
                            strArg = strArg + String.Format(RegistrySettings.AuxiliaryValueTwo, AbComConst.RLP_ARG_G_USERS);
                        }
                    }
                    else if (InitData.Instance.ModeMiws == AbComConst.MODE_PRINTERMANAGER)
                    {
                        strArg = strArg + String.Format(RegistrySettings.AuxiliaryValueTwo, AbComConst.RLP_ARG_G_ADMIN);
                    }
                    else
                    {
                        strArg = strArg + String.Format(RegistrySettings.AuxiliaryValueTwo, AbComConst.RLP_ARG_G_USERS);
                    }

                    rltmp = startProgram(ToFile, strArg, work_folder, false, true);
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
                // Runs even when initializing or starting the extraction launcher failed, so
                // processFinish is called whenever that object was created.
                if (newApp != null)
                {
                    newApp.processFinish();
                }
				/***
				 * 終了ログ出力
				 **/
				miwsExceptObj.NtLogOut(1, LauncherStrings.de());
			}
            // rltmp stays 0 when an exception was caught, so any failure yields false.
            if (rltmp != 1)
            {
                return false;
            }
            return true ;
        }

		/// <summary>
		/// Splits the batch argument on the separator; the item whose key matches becomes the
		/// source folder and all other items are rejoined as the remaining arguments.
		/// </summary>
		private bool getArgumentInfo( String argBatStr, out String copysourceFolder, out String restArguments ){
			
			bool r_bool = false;
            Int32 restCount = 0;
            String[] tmpretstrAry, restAry, keyValueAry;
            String[] separatorAry = new String[] { LauncherStrings.et() };
            String[] keySeparatorAry = new String[] { LauncherStrings.eu() };
            String sourceFolder = null;
            String restArgs = null;

			/***
			* 変数宣言
			**/
			TelriVikCom.MiwsExcept.MiwsException miwsExceptObj 
			= new TelriVikCom.MiwsExcept.MiwsException( ClassName + LauncherStrings.ev() );
			
			try
			{
				miwsExceptObj.NtLogOut(1, LauncherStrings.dd());

				// StringSplitOptions.None keeps empty items, so consecutive separators give empty
				// entries that count as rest arguments; a null argBatStr throws here, the general
				// catch reports it, and both outputs come back null.
				tmpretstrAry = argBatStr.Split(separatorAry, StringSplitOptions.None);
                restAry = new String[tmpretstrAry.Length];
				for (Int32 strAryCount = 0; strAryCount < tmpretstrAry.Length; strAryCount++)
                {
                    // The limit of 2 splits only at the first key separator, so the value may
                    // itself contain that separator.
                    keyValueAry = tmpretstrAry[strAryCount].Split(keySeparatorAry, 2, StringSplitOptions.None);
                    if (keyValueAry[0] == LauncherStrings.ew())
                    {
                        // If several items match the key, the last one wins.
                        sourceFolder = keyValueAry[1];
                    }
                    else
                    {
                        restAry[restCount] = tmpretstrAry[strAryCount];
                        restCount++;
                    }
                }

                // With no remaining items restArgs stays null rather than becoming an empty
                // string.
                if (restCount > 0)
                {
                    restArgs = String.Join(LauncherStrings.et(), restAry);
                }

                r_bool = true;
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
				// Assigned in finally because out parameters must be set on every path, including
				// when an exception was caught.
				copysourceFolder = sourceFolder;
				restArguments = restArgs;
		        /***
				 * 終了ログ出力
				 **/
				miwsExceptObj.NtLogOut(1, LauncherStrings.de());
	        }
			return r_bool;
		}

		/// <summary>
		/// Extracts the archive at packagePath into a fixed folder under the user's temp path and,
		/// on success, records packagePath in RegistrySettings; returns false after reporting the
		/// error when extraction fails or throws.
		/// </summary>
		private bool unCompressPackage( String packagePath ){

			bool r_bool = false;
			String errMessage, unzipFolder;

			TelriVikCom.MiwsExcept.MiwsException miwsExceptObj 
			= new TelriVikCom.MiwsExcept.MiwsException( ClassName + LauncherStrings.em() );

			try
			{
				miwsExceptObj.NtLogOut(1, LauncherStrings.dd());

				unzipFolder = Path.GetTempPath() + AbComConst.UNZIP_TEMP_FOLDER;
				if (Directory.Exists(unzipFolder))
				{
					// Removes any earlier extraction recursively so the archive unpacks into an
					// empty folder.
					Directory.Delete(unzipFolder, true);
				}

				if (!RLArchive.UnCompress_rlarp(packagePath, unzipFolder))
				{
					errMessage = String.Format(LauncherStrings.en(), packagePath, unzipFolder);
					miwsExceptObj.SetParameter(MiwsException.OUT_MODE_ERROUT, errMessage);
					throw miwsExceptObj;
				}

				// Set only after extraction succeeded, so a failed package never replaces the
				// recorded path.
				RegistrySettings.Instance.PackagePath = packagePath;
				r_bool = true;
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
				/***
				 * 終了ログ出力
				 **/
				miwsExceptObj.NtLogOut(1, LauncherStrings.de());
			}
			return r_bool;
		}

		private void getArgKey( ref String argKey ){
			// The native call fills this buffer, created with capacity 256.
			StringBuilder keyBuffer = new StringBuilder(256);
			NtComDllCtrl.GetRlArgKey(keyBuffer);
			// The key is a prefix from LauncherStrings followed by the buffer text; processStart
			// places it directly after the formatted RLP path.
			argKey = String.Concat(LauncherStrings.el(), keyBuffer);
		}
	}
}
