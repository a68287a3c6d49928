/*
 * Runs the launcher's startup sequence from Main. It first sets up the console log file, then
 * builds an AppInitializer and stores it in the shared InitData singleton. Argument, client,
 * license, installation and web-settings checks follow in a fixed order, and only after all of
 * them pass is an executor created, initialized and started. Each failed step stops the sequence
 * by throwing, and the finally block cleans up whatever executor exists.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using TelriVikCom.Control;
using TelriVikCom.ComConst;
using TelriVikCom.Initialize;
using TelriVikCom.ConsoleLog;
using TelriVikCom.Localize;
using TelriVik.Launcher;
using TelriVikCom.MiwsExcept;

namespace AppLaunch
{
    internal class AppBootstrap
    {
        private static void Main(string[] args)
        {

            AppInitializer initializer = null;                             //Initialize의 다이렉트 생성
            LauncherFactory launcherFactory = null;                              //launcher생성
            AbAppExecute executor = null;                    //Executor
            ConsoleSetting consoleSetting = null;
            String message;

            // Built once from the class name, method name and RelNumSetting values, so every later
            // failure throws this same instance with only its mode and message changed.
            MiwsException miwsException = new MiwsException(MethodBase.GetCurrentMethod().DeclaringType.Name + RelNumSetting.ModuleName
                + MethodBase.GetCurrentMethod().Name + RelNumSetting.RelNumAll);

            try
            {
                consoleSetting = new ConsoleSetting();
                // The log file is set up before anything else, and a failure here throws a plain
                // Exception, so it reaches the generic catch and is shown in a message box.
                if (!consoleSetting.SetLogFile((int)AbComConst.NT_LOG_ST_LANC))
                {
                    message = string.Format(PropLocalize.propMessage.getString(StrLocalset.LS_ST_COMPLOGSET), AbComConst.P1);
                    throw new Exception(message);
                }
                //End Of Setting Console LOG

                initializer = new AppInitializer();
                initializer.setModuleName();
                // Stores the initializer in the shared InitData singleton before the
                // argument-based initialization call runs.
                InitData.Instance.LogOutInstance = initializer;

                // The command-line arguments are passed in here, and a failure still throws a
                // plain Exception rather than the MiwsException.
                if (!initializer.ArgNativeInitilize((int)AbComConst.NT_LOG_ST_LANC, args))
                {
                    message = string.Format(PropLocalize.propMessage.getString(StrLocalset.LS_ST_COMPLOGSET), AbComConst.P2);
                    throw new Exception(message);
                }
                // Written only once argument initialization has succeeded.
                miwsException.NtLogOut(1, AbComConst.P3);

                if (!initializer.InitilizeClientApp())
                {
                    //오류메세지는 Initialize에서 처리하므로 메세지 출력만한다.
                    message = string.Format(PropLocalize.propMessage.getString(StrLocalset.LS_ST_COMPLOGSET), AbComConst.P4);
                    miwsException.SetParameter(MiwsException.OUT_MODE_ERRDIALG, message);
                    // From here on, failures use error-dialog mode and are reported through
                    // NtOutwithMode in the first catch.
                    throw miwsException;
                }
                else
                {
                    //보안점검1 - 각종 Check
                    if (!initializer.ValidateLicense())
                    {
                        message = string.Format(PropLocalize.propMessage.getString(StrLocalset.LS_ST_COMPLOGSET), AbComConst.P5);
                        miwsException.SetParameter(MiwsException.OUT_MODE_ERRDIALG, message);
                        throw miwsException;
                    }

                    if (!initializer.VerifyInstallation())
                    {
                        message = string.Format(PropLocalize.propMessage.getString(StrLocalset.LS_ST_COMPLOGSET), AbComConst.P6);
                        miwsException.SetParameter(MiwsException.OUT_MODE_ERRDIALG, message);
                        throw miwsException;
                    }

                    if (!initializer.LoadWebSettings())
                    {
                        message = string.Format(PropLocalize.propMessage.getString(StrLocalset.LS_ST_COMPLOGSET), AbComConst.P7);
                        miwsException.SetParameter(MiwsException.OUT_MODE_ERRDIALG, message);
                        throw miwsException;
                    }

                    launcherFactory = new LauncherFactory();
                    executor = launcherFactory.CreateLauncher();
                    // A null executor from the factory is treated as a failed step, so no method
                    // is called on it.
                    if (executor == null)
                    {
                        message = string.Format(PropLocalize.propMessage.getString(StrLocalset.LS_ST_COMPLOGSET), AbComConst.P8);
                        miwsException.SetParameter(MiwsException.OUT_MODE_ERRDIALG, message);
                        throw miwsException;
                    }

                    if (!executor.initializeApp())       //실행객체 각종초기화
                    {
                        message = string.Format(PropLocalize.propMessage.getString(StrLocalset.LS_ST_COMPLOGSET), AbComConst.P9);
                        miwsException.SetParameter(MiwsException.OUT_MODE_ERRDIALG, message);
                        throw miwsException;
                    }

                    // Runs only after initializeApp returned true, and the completion log entry is
                    // written only if processStart returns without throwing.
                    executor.processStart();     //실제 실행객체의 동작(librarye 구현체 호출)
                    miwsException.NtLogOut(1, AbComConst.PA);
                }
            }
            catch (MiwsException msSys)
            {
                msSys.NtOutwithMode();
            }
            catch (Exception e)
            {
                // Catches the plain Exceptions thrown by the log and argument steps, as well as
                // anything else not raised as MiwsException.
                MessageBox.Show(e.Message, AbComConst.PB, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                //자원정리
                if (executor != null)
                    executor.processFinish();
                // processFinish is skipped whenever a failure happened before an executor was
                // created, but this one-second pause runs on every path.
                System.Threading.Thread.Sleep(1000);
            }
        }
    }   //End of class
}   //End of namespace
