/*
 * Reads installation paths from the registry into RegistrySettings, checks whether the
 * installation is consistent, and reconciles license property data between the propcopycat and RIP
 * property sets. LoadWebSettings, VerifyInstallation and ValidateLicense are the entry points.
 * Each returns a bool and follows one pattern: it writes a trace log on entry and exit, throws its
 * own MiwsException to report an expected failure, and catches every other exception into a
 * dialog. The private checks catch and report their own errors and return false, so their failures
 * never reach the caller as exceptions. The CheckRipEntry methods run the PropResourceIO setup
 * calls before CheckRipPropMatch and CopyPropCopyCatToRip read or change the shared static
 * PropResource objects.
 */
using System;
using System.Text;

using System.Reflection;

using TelriVikCom.Initialize;
using TelriVikCom.MiwsExcept;
using TelriVikCom.NtComDll;
using TelriVikCom.ComConst;
using TelriVikCom.RegFile;
using TelriVikCom.Properties.Resource;

namespace AppLaunch
{
    /// <summary>
    /// アプリケーション初期設定クラス
    /// </summary>
    partial class AppInitializer : TelriVikCom.Initialize.AbAppInitialize
    {
        /// <summary>
        /// Prefix joined to a per-method string when each method builds its MiwsException, so log
        /// and error output carry the class and method context.
        /// </summary>
        string MyClassName;
        /// <summary>
        /// One registry helper shared by all methods; it is used for the entry-existence checks and
        /// for deleting the setting entry in ValidateLicense.
        /// </summary>
        RegFileAccess regFileAccess;

        public AppInitializer()
        {
            // Set once here and only read afterwards.
            MyClassName = LauncherStrings.gl();
            regFileAccess = new RegFileAccess();
        }

        /// <summary>
        /// モジュール名の設定
        /// </summary>
        public override void setModuleName()
        {
            // The name comes from the first module of the executing assembly, not from a
            // configured value.
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            Module[] myModules = myAssembly.GetModules();
            string fullModuleName = myModules[0].Name;
            // Everything from the first dot onward is dropped: "AppLaunch.exe" gives "AppLaunch"
            // and "a.b.exe" gives "a". A name with no dot is kept whole.
            string[] splitStr = fullModuleName.Split('.');
            // _moduleName is not declared here, so it comes from AbAppInitialize.
            this._moduleName = splitStr[0];
        }

        /// <summary>
        /// 初期値を設定
        /// </summary>
        /// <returns>戻り：true：正常　false：エラー</returns>
        public bool LoadWebSettings()
        {
            // Stays false unless the try block runs to its last statement, so any reported failure
            // makes the method return false.
            bool retVal = false;
            // Holds the registry subkey for the web step and is then reused for the RLP step.
            string path = null;

            //EXCEPTIONクラスのオブジェクト作成
            MiwsException exception = new MiwsException(MyClassName + LauncherStrings.gi());

            // The default keys replace only a null path. An empty string from InitData is used as
            // it is.
            try
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.dd());

                //------------------------------
                // RIP webディレクトリパス取得処理
                //------------------------------

                //初期データクラスのインスタンスよりwebフォルダパスを取得
                path = InitData.Instance.RegWeb;
                //パスが空の場合(未設定だった場合)、デフォルト値をプログラムで生成する
                if( path == null )
                {
                    //デフォルト値生成
                    path = AbComConst.REG_KEY_ROOT + AbComConst.REG_KEY_DEF_WEB;
                }

                // Output buffer sized to REG_MAX_KEY_SIZE; GetSzEntry writes the string value into
                // it.
                StringBuilder Value = new StringBuilder(AbComConst.REG_MAX_KEY_SIZE);

                // Reads the REG_KEY_INSTALLDIR value under the subkey in the REG_LOCAL_MACHINE
                // root; any result other than NT_SUCCESS counts as failure.
                if ( NtComDllCtrl.GetSzEntry(
                      AbComConst.REG_LOCAL_MACHINE
                    , path
                    , AbComConst.REG_KEY_INSTALLDIR
                    , Value) != AbComConst.NT_SUCCESS )
                {
                    // The message wraps the subkey that was tried, so the default key shows in the
                    // log when InitData had none.
                    exception.SetParameter(MiwsException.OUT_MODE_ERROUT, LauncherStrings.gj() + path + LauncherStrings.gk());
                    // Thrown here and caught by the first catch below, so WebPath is left
                    // unchanged, the RLP step never runs and the method returns false.
                    throw exception;
                }

                // WebPath is assigned only after a successful read.
                RegistrySettings.Instance.WebPath = Value.ToString();

                //------------------------------
                // RIP RLPディレクトリパス取得処理
                //------------------------------

                //初期データクラスのインスタンスよりRLPフォルダパスを取得
                path = InitData.Instance.RegRLP;
                //パスが空の場合(未設定だった場合)、デフォルト値をプログラムで生成する
                if( path == null )
                {
                    //デフォルト値生成
                    path = AbComConst.REG_KEY_ROOT + AbComConst.REG_KEY_DEF_RLP;
                }

                // A new buffer, so text from the web read cannot carry over into the RLP result.
                Value = new StringBuilder(AbComConst.REG_MAX_KEY_SIZE);

                // Unlike the web key, a failed read here is not an error. RlpPath is set to null
                // and the method still returns true.
                if ( NtComDllCtrl.GetSzEntry(
                      AbComConst.REG_LOCAL_MACHINE
                    , path
                    , AbComConst.REG_KEY_INSTALLDIR
                    , Value) != AbComConst.NT_SUCCESS )
                {
                    // Later code that reads RlpPath must handle null.
                    RegistrySettings.Instance.RlpPath = null;
                }
                else
                {
                    // Reached only on NT_SUCCESS.
                    RegistrySettings.Instance.RlpPath = Value.ToString();
                }

                //----------------------------------------
                //正常
                //----------------------------------------
                retVal = true;
            }
            catch (MiwsException aE)
            {
                // For failures thrown in this method, aE is the same object as exception, already
                // carrying OUT_MODE_ERROUT and its message; NtOutwithMode reports it in that mode.
                aE.NtOutwithMode();
            }
            catch (Exception ex)
            {
                // Any other exception, for example from a registry call, is recorded by its
                // message and shown with a dialog. retVal stays false.
                exception.SetParameter(ex.Message);
                exception.NtErrOutWithDialog();
            }
            finally
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.de());
            }
            // True only when the web read succeeded; the RLP read never changes the result.
            return retVal;

        }

        /// <summary>
        /// インストール状態を確認します。
        /// </summary>
        /// <returns>正常時:true エラー時:false</returns>
        public bool VerifyInstallation()
        {
            // Returned as false on any reported error; otherwise true, as the comment inside the
            // try explains.
            bool retVal = false;

            bool RipVersionExist = false;
            bool RipEntryPropCopyCat = false;
            bool RipEntryPropRipCut = false;
            bool RipEntryPropRipPrn = false;

            //EXCEPTIONクラスのオブジェクト作成
            MiwsException exception = new MiwsException(MyClassName + LauncherStrings.gg());

            try
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.dd());

                // All four checks run every time before the condition below, and each
                // CheckRipEntry check also runs its PropResourceIO setup call. A check that hits
                // an error reports it itself and returns false, which counts here as a failed
                // check.
                RipVersionExist = CheckRipVersion();
                RipEntryPropCopyCat = CheckRipEntryPropCopyCat();
                RipEntryPropRipCut = CheckRipEntryPropRipCut();
                RipEntryPropRipPrn = CheckRipEntryPropRipPrn();

                // The error is raised only when all four checks succeed and CheckRipVersionMatch()
                // returns false. If any check fails, installation is treated as acceptable and
                // true is returned.
                if (RipVersionExist && RipEntryPropCopyCat && RipEntryPropRipCut && RipEntryPropRipPrn && !CheckRipVersionMatch())
                {
                    // Thrown to this method's own catch, which reports it with NtOutwithMode, so
                    // the method returns false.
                    exception.SetParameter(MiwsException.OUT_MODE_ERROUT, LauncherStrings.gh());
                    throw exception;
                }

                //----------------------------------------
                //正常
                //----------------------------------------
                retVal = true;
            }
            catch (MiwsException aE)
            {
                aE.NtOutwithMode();
            }
            catch (Exception ex)
            {
                //エラーログ出力用
                exception.SetParameter(ex.Message);
                exception.NtErrOutWithDialog();
            }
            finally
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.de());
            }
            return retVal;
        }

        /// <summary>
        /// レジストリ：RIPバージョン情報が存在しているかチェック
        /// </summary>
        /// <returns>存在している場合は true 、存在していない場合・エラー時は false </returns>
        private bool CheckRipVersion()
        {
            // The subkey checked here is InitData.Instance.RegRLP. Unlike LoadWebSettings, no
            // default key is substituted when it is null.
            string path;
            //初期値False
            bool retVal = false;

            //EXCEPTIONクラスのオブジェクト作成
            MiwsException exception = new MiwsException(MyClassName + LauncherStrings.gf());

            try
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.dd());

                path = InitData.Instance.RegRLP;

                // True only when the REG_KEY_RIP_VERSION entry exists under the RLP subkey in the
                // REG_LOCAL_MACHINE root. A missing entry returns false with no error report.
                if (regFileAccess.IsExistEntry(AbComConst.RLP_ADMIN_CHECK_USERS, AbComConst.REG_LOCAL_MACHINE, path, AbComConst.REG_KEY_RIP_VERSION))
                {
                    retVal = true;
                }

            }
            catch (MiwsException aE)
            {
                aE.NtOutwithMode();
            }
            catch (Exception ex)
            {
                //エラーログ出力用
                exception.SetParameter(ex.Message);
                exception.NtErrOutWithDialog();
            }
            finally
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.de());
            }
            // False both when the entry is absent and after a reported exception, so callers
            // cannot tell the two apart.
            return retVal;
        }

        /// <summary>
        /// ライセンス情報を確認し、必要に応じて情報を引き継ぎます。
        /// </summary>
        /// <returns>正常時:true エラー時:false</returns>
        public bool ValidateLicense()
        {
            // The flags below record each check once, so the two conditions that follow compare
            // one consistent snapshot.
            bool retVal = false;

            bool MiwsSettingExist = false;
            bool RipEntryPropCopyCat = false;
            bool RipEntryPropRipCut = false;
            bool RipEntryPropRipPrn = false;
            string message = null;

            //EXCEPTIONクラスのオブジェクト作成
            MiwsException exception = new MiwsException(MyClassName + LauncherStrings.gb());

            try
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.dd());

                // Each check runs unconditionally in this order. The three CheckRipEntry calls
                // also run the PropResourceIO setup methods that CheckRipPropMatch later depends
                // on.
                if (CheckMiwsSettingEntry())
                {
                    MiwsSettingExist = true;
                }
                if (CheckRipEntryPropCopyCat())
                {
                    RipEntryPropCopyCat = true;
                }
                if (CheckRipEntryPropRipCut())
                {
                    RipEntryPropRipCut = true;
                }
                if (CheckRipEntryPropRipPrn())
                {
                    RipEntryPropRipPrn = true;
                }

                // First case: there is no setting entry, all three property sets are present, and
                // the RIP sets pass CheckRipPropMatch. In that case propcopycat is copied into the
                // RIP sets. Because && short-circuits, CheckRipPropMatch runs only when the first
                // four tests hold. CopyPropCopyCatToRip reports its own failures, and its result
                // is ignored here.
                if (!MiwsSettingExist && RipEntryPropCopyCat && RipEntryPropRipCut && RipEntryPropRipPrn && CheckRipPropMatch())
                {
                    CopyPropCopyCatToRip();
                }

                // Second case, which cannot overlap the first because it requires the setting
                // entry: propcopycat is missing but both RIP sets are present and match. Any other
                // combination changes nothing, and the method still returns true.
                if (MiwsSettingExist && !RipEntryPropCopyCat && RipEntryPropRipCut && RipEntryPropRipPrn && CheckRipPropMatch())
                {
                    // Saving comes before deleting the entry. The result of SavePropCopyCat is not
                    // checked, so the delete runs whatever the save returned.
                    PropResourceIO propResourcesIO = new PropResourceIO();
                    propResourcesIO.SavePropCopyCat();

                    // Deletes REG_KEY_MIWS_SETTING under REG_KEY_ROOT. If this fails, propcopycat
                    // has already been saved, and the method reports the failure and returns
                    // false.
                    if (regFileAccess.DelEntry(AbComConst.RLP_ADMIN_CHECK_USERS, AbComConst.REG_LOCAL_MACHINE, AbComConst.REG_KEY_ROOT, AbComConst.REG_KEY_MIWS_SETTING) != AbComConst.NT_SUCCESS)
                    {
                        message = LauncherStrings.gc();
                        exception.SetParameter(MiwsException.OUT_MODE_ERROUT, message);
                        throw exception;
                    }
                }

                //----------------------------------------
                //正常
                //----------------------------------------
                retVal = true;
            }
            catch (MiwsException aE)
            {
                aE.NtOutwithMode();
            }
            catch (Exception ex)
            {
                //エラーログ出力用
                exception.SetParameter(ex.Message);
                exception.NtErrOutWithDialog();
            }
            finally
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.de());
            }
            // True unless the delete failed or an exception reached this method's catches.
            return retVal;
        }

        /// <summary>
        /// レジストリ：設定エントリが存在するかチェック
        /// </summary>
        /// <returns>存在している場合は true 、存在していない場合・エラー時は false </returns>
        private bool CheckMiwsSettingEntry()
        {
            string path;
            //初期値False
            bool retVal = false;

            //EXCEPTIONクラスのオブジェクト作成
            MiwsException exception = new MiwsException(MyClassName + LauncherStrings.ga());

            try
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.dd());

                // This entry is looked up under the root key, not under the RLP subkey used by the
                // other checks.
                path = AbComConst.REG_KEY_ROOT;

                // Only whether the entry exists is checked. Its value is never read.
                if (regFileAccess.IsExistEntry(AbComConst.RLP_ADMIN_CHECK_USERS, AbComConst.REG_LOCAL_MACHINE, path, AbComConst.REG_KEY_MIWS_SETTING))
                {
                    retVal = true;
                }

            }
            catch (MiwsException aE)
            {
                aE.NtOutwithMode();
            }
            catch (Exception ex)
            {
                //エラーログ出力用
                exception.SetParameter(ex.Message);
                exception.NtErrOutWithDialog();
            }
            finally
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.de());
            }
            return retVal;
        }

        /// <summary>
        /// [propcopycat]の環境情報を確認し、読み込む
        /// </summary>
        /// <returns>正常時:true エラー時:false</returns>
        private bool CheckRipEntryPropCopyCat()
        {
            //初期値False
            bool retVal = false;

            //EXCEPTIONクラスのオブジェクト作成
            MiwsException exception = new MiwsException(MyClassName + LauncherStrings.fz());

            try
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.dd());

                // SetupPropCopyCat runs only when CheckMiwsEnvInfo returns true. Its own result is
                // not checked, so true here means only that the environment info was found.
                PropResourceIO propResourcesIO = new PropResourceIO();
                if (propResourcesIO.CheckMiwsEnvInfo())
                {
                    propResourcesIO.SetupPropCopyCat();
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }

            }
            catch (MiwsException aE)
            {
                aE.NtOutwithMode();
            }
            catch (Exception ex)
            {
                //エラーログ出力用
                exception.SetParameter(ex.Message);
                exception.NtErrOutWithDialog();
            }
            finally
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.de());
            }
            // Returns false both when the environment info is absent and after a reported
            // exception.
            return retVal;
        }

        /// <summary>
        /// CUT DLLの有無を確認し、[propripcut]を読み込む
        /// </summary>
        /// <returns>正常時:true エラー時:false</returns>
        private bool CheckRipEntryPropRipCut()
        {
            string path;
            string message;
            //初期値False
            bool retVal = false;

            //EXCEPTIONクラスのオブジェクト作成
            MiwsException exception = new MiwsException(MyClassName + LauncherStrings.fy());

            try
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.dd());

                // Created before the registry checks but used only when the DLL file exists.
                PropResourceIO propResourcesIO = new PropResourceIO();

                // A missing RLP key counts as an error: it is reported and returns false. A
                // missing DLL, by contrast, returns false silently.
                if (!NtComDllCtrl.IsExistKey(AbComConst.REG_LOCAL_MACHINE, InitData.Instance.RegRLP))
                {
                    message = LauncherStrings.fw() + InitData.Instance.RegRLP + LauncherStrings.cp();
                    exception.SetParameter(MiwsException.OUT_MODE_ERROUT, message);
                    throw exception;
                }

                StringBuilder Value = new StringBuilder(AbComConst.REG_MAX_KEY_SIZE);

                // Reads the REG_KEY_BINDIR value of the RLP key; that value is the directory where
                // the DLL is looked for.
                if (NtComDllCtrl.GetSzEntry(
                      AbComConst.REG_LOCAL_MACHINE
                    , InitData.Instance.RegRLP
                    , AbComConst.REG_KEY_BINDIR
                    , Value) != AbComConst.NT_SUCCESS)
                {
                    // The message names both the subkey and the value name, so the log shows
                    // exactly which read failed.
                    message = LauncherStrings.fx() + InitData.Instance.RegRLP + LauncherStrings.et() + AbComConst.REG_KEY_BINDIR + LauncherStrings.cp();
                    exception.SetParameter(MiwsException.OUT_MODE_ERROUT, message);
                    throw exception;
                }

                // Full file path: the registry directory, then the LauncherStrings.ef() separator,
                // then the four MMK_CUTDLL_NAME parts joined in order.
                path = Value.ToString() + LauncherStrings.ef()
                    + AbComConst.MMK_CUTDLL_NAME1 + AbComConst.MMK_CUTDLL_NAME2
                    + AbComConst.MMK_CUTDLL_NAME3 + AbComConst.MMK_CUTDLL_NAME4;

                // File.Exists returns false for a missing file, and also for an invalid path or
                // one the process cannot access. None of these throws, so they all take the silent
                // false branch.
                if (System.IO.File.Exists(path))
                {
                    // [propripcut] is set up from the RLP key only when the DLL is present.
                    propResourcesIO.SetupPropRipCut(InitData.Instance.RegRLP);
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }

            }
            catch (MiwsException aE)
            {
                aE.NtOutwithMode();
            }
            catch (Exception ex)
            {
                //エラーログ出力用
                exception.SetParameter(ex.Message);
                exception.NtErrOutWithDialog();
            }
            finally
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.de());
            }
            return retVal;
        }

        /// <summary>
        /// PRN DLLの有無を確認し、[propripprn]を読み込む
        /// </summary>
        /// <returns>正常時:true エラー時:false</returns>
        private bool CheckRipEntryPropRipPrn()
        {
            // Same steps as CheckRipEntryPropRipCut, but it checks the PRN DLL and sets up
            // [propripprn].
            string path;
            string message;
            //初期値False
            bool retVal = false;

            //EXCEPTIONクラスのオブジェクト作成
            MiwsException exception = new MiwsException(MyClassName + LauncherStrings.fv());

            try
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.dd());

                PropResourceIO propResourcesIO = new PropResourceIO();

                // As in the CUT check, a missing RLP key is reported and returns false.
                if (!NtComDllCtrl.IsExistKey(AbComConst.REG_LOCAL_MACHINE, InitData.Instance.RegRLP))
                {
                    message = LauncherStrings.fw() + InitData.Instance.RegRLP + LauncherStrings.cp();
                    exception.SetParameter(MiwsException.OUT_MODE_ERROUT, message);
                    throw exception;
                }

                StringBuilder Value = new StringBuilder(AbComConst.REG_MAX_KEY_SIZE);

                if (NtComDllCtrl.GetSzEntry(
                      AbComConst.REG_LOCAL_MACHINE
                    , InitData.Instance.RegRLP
                    , AbComConst.REG_KEY_BINDIR
                    , Value) != AbComConst.NT_SUCCESS)
                {
                    message = LauncherStrings.fx() + InitData.Instance.RegRLP + LauncherStrings.et() + AbComConst.REG_KEY_BINDIR + LauncherStrings.cp();
                    exception.SetParameter(MiwsException.OUT_MODE_ERROUT, message);
                    throw exception;
                }

                // Built from the same registry directory and separator, with the four
                // MMK_PRNDLL_NAME parts.
                path = Value.ToString() + LauncherStrings.ef()
                    + AbComConst.MMK_PRNDLL_NAME1 + AbComConst.MMK_PRNDLL_NAME2
                    + AbComConst.MMK_PRNDLL_NAME3 + AbComConst.MMK_PRNDLL_NAME4;

                // A missing or inaccessible file gives false without an error report.
                if (System.IO.File.Exists(path))
                {
                    propResourcesIO.SetupPropRipPrn(InitData.Instance.RegRLP);
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }

            }
            catch (MiwsException aE)
            {
                aE.NtOutwithMode();
            }
            catch (Exception ex)
            {
                //エラーログ出力用
                exception.SetParameter(ex.Message);
                exception.NtErrOutWithDialog();
            }
            finally
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.de());
            }
            return retVal;
        }

        /// <summary>
        /// [propcopycat]の情報を[propripprn]・[propripcut]に設定して保存する
        /// </summary>
        /// <returns>正常時:true エラー時:false</returns>
        private bool CopyPropCopyCatToRip()
        {
            string message;
            bool retVal = false;

            //EXCEPTIONクラスのオブジェクト作成
            MiwsException exception = new MiwsException(MyClassName + LauncherStrings.fs());

            try
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.dd());

                PropResourceIO propResourcesIO = new PropResourceIO();

                // propRipPrn gets seven fields from propCopyCat, but its format version comes from
                // its own propMyFormatVersion. propRipCut gets only the cancel key plus its own
                // format version. The casts require these objects to be PropRipPrn and PropRipCut;
                // otherwise InvalidCastException reaches the general catch and the method returns
                // false.
                PropResource.propRipPrn.propAuthDate = PropResource.propCopyCat.propAuthDate;
                PropResource.propRipPrn.propCancelKey = PropResource.propCopyCat.propCancelKey;
                PropResource.propRipPrn.propFormatVersion = ((PropRipPrn)PropResource.propRipPrn).propMyFormatVersion;
                PropResource.propRipPrn.propLocaleID = PropResource.propCopyCat.propLocaleID;
                PropResource.propRipPrn.propPcID = PropResource.propCopyCat.propPcID;
                PropResource.propRipPrn.propProductNo = PropResource.propCopyCat.propProductNo;
                PropResource.propRipPrn.propRipVersion = PropResource.propCopyCat.propRipVersion;
                PropResource.propRipPrn.propSerialKey = PropResource.propCopyCat.propSerialKey;
                ((PropRipCut)PropResource.propRipCut).propCancelKey = PropResource.propCopyCat.propCancelKey;
                ((PropRipCut)PropResource.propRipCut).propFormatVersion = ((PropRipCut)PropResource.propRipCut).propMyFormatVersion;

                // The PRN set is saved first. If that save fails, the CUT set is not saved, but
                // the in-memory changes above remain.
                if (!propResourcesIO.SavePropRipPrn(InitData.Instance.RegRLP))
                {
                    message = LauncherStrings.ft();
                    exception.SetParameter(MiwsException.OUT_MODE_ERROUT, message);
                    throw exception;
                }

                // If this save fails, the PRN set has already been saved.
                if (!propResourcesIO.SavePropRipCut(InitData.Instance.RegRLP))
                {
                    message = LauncherStrings.fu();
                    exception.SetParameter(MiwsException.OUT_MODE_ERROUT, message);
                    throw exception;
                }

                //----------------------------------------
                //正常
                //----------------------------------------
                retVal = true;
            }
            catch (MiwsException aE)
            {
                aE.NtOutwithMode();
            }
            catch (Exception ex)
            {
                //エラーログ出力用
                exception.SetParameter(ex.Message);
                exception.NtErrOutWithDialog();
            }
            finally
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.de());
            }
            // True only when both saves succeeded.
            return retVal;
        }

        /// <summary>
        /// [propripprn]・[propripcut]の情報がデフォルト値と一致するか確認する
        /// </summary>
        /// <returns>一致時:true 不一致・エラー時:false</returns>
        private bool CheckRipPropMatch()
        {
            // True only when every comparison below passes; the first mismatch throws, so only
            // that one is reported.
            bool retVal = false;

            //EXCEPTIONクラスのオブジェクト作成
            MiwsException exception = new MiwsException(MyClassName + LauncherStrings.fj());

            try
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.dd());

                // The seven propRipPrn fields are compared one by one against propResourceDef.
                // Each has its own message, so the log names the first field that differs.
                if (PropResource.propRipPrn.propAuthDate != PropResource.propResourceDef.propAuthDate)
                {
                    exception.SetParameter(MiwsException.OUT_MODE_ERROUT, LauncherStrings.fk());
                    throw exception;
                }
                if (PropResource.propRipPrn.propCancelKey != PropResource.propResourceDef.propCancelKey)
                {
                    exception.SetParameter(MiwsException.OUT_MODE_ERROUT, LauncherStrings.fl());
                    throw exception;
                }
                if (PropResource.propRipPrn.propLocaleID != PropResource.propResourceDef.propLocaleID)
                {
                    exception.SetParameter(MiwsException.OUT_MODE_ERROUT, LauncherStrings.fm());
                    throw exception;
                }
                if (PropResource.propRipPrn.propPcID != PropResource.propResourceDef.propPcID)
                {
                    exception.SetParameter(MiwsException.OUT_MODE_ERROUT, LauncherStrings.fn());
                    throw exception;
                }
                if (PropResource.propRipPrn.propProductNo != PropResource.propResourceDef.propProductNo)
                {
                    exception.SetParameter(MiwsException.OUT_MODE_ERROUT, LauncherStrings.fo());
                    throw exception;
                }
                if (PropResource.propRipPrn.propRipVersion != PropResource.propResourceDef.propRipVersion)
                {
                    exception.SetParameter(MiwsException.OUT_MODE_ERROUT, LauncherStrings.fp());
                    throw exception;
                }
                if (PropResource.propRipPrn.propSerialKey != PropResource.propResourceDef.propSerialKey)
                {
                    exception.SetParameter(MiwsException.OUT_MODE_ERROUT, LauncherStrings.fq());
                    throw exception;
                }
                // The propRipCut cancel key fails only when it differs from both the default and
                // propCopyCat's key. With default X and copycat key Y, a cut key of Y gives true &
                // false, which is false, so the check passes. The non-short-circuit & evaluates
                // both sides, and for bools the result is the same as with &&.
                if ((((PropRipCut)PropResource.propRipCut).propCancelKey != PropResource.propResourceDef.propCancelKey)
                    & (((PropRipCut)PropResource.propRipCut).propCancelKey != PropResource.propCopyCat.propCancelKey))
                {
                    exception.SetParameter(MiwsException.OUT_MODE_ERROUT, LauncherStrings.fr());
                    throw exception;
                }

                //----------------------------------------
                //正常
                //----------------------------------------
                retVal = true;
            }
            catch (MiwsException aE)
            {
                // A mismatch is reported here as an error, even though ValidateLicense then just
                // skips its branch.
                aE.NtOutwithMode();
            }
            catch (Exception ex)
            {
                //エラーログ出力用
                exception.SetParameter(ex.Message);
                exception.NtErrOutWithDialog();
            }
            finally
            {
                //トレースログ出力
                exception.NtLogOut(1, LauncherStrings.de());
            }
            // False after a mismatch or any reported exception.
            return retVal;
        }
    }
}
