/*
 * Reads the RIP version string from the registry under the RLP key and compares it with the
 * version in the printer licence record; a failed read, a mismatch or any exception gives false,
 * with the error logged or shown.
 */
using System;
using System.Text;

using TelriVikCom.Initialize;
using TelriVikCom.MiwsExcept;
using TelriVikCom.NtComDll;
using TelriVikCom.ComConst;
using TelriVikCom.Properties.Resource;

namespace AppLaunch
{
    partial class AppInitializer
    {
        /// <summary>
        /// Consistency check of an installation whose records VerifyInstallation has just loaded.
        /// </summary>
        /// <returns>True when the RIP version in the registry equals the printer record's.</returns>
        private bool CheckRipVersionMatch()
        {
            bool retVal = false;

            MiwsException exception = new MiwsException(MyClassName + LauncherStrings.gd());

            try
            {
                exception.NtLogOut(1, LauncherStrings.dd());

                StringBuilder Value = new StringBuilder(AbComConst.REG_MAX_KEY_SIZE);

                // The comparison runs only when the read returns NT_SUCCESS, because && stops at a
                // failed read; it is an exact, case-sensitive string comparison, so "1.0" and
                // "1.00" do not match.
                if (NtComDllCtrl.GetSzEntry(
                      AbComConst.REG_LOCAL_MACHINE
                    , InitData.Instance.RegRLP
                    , AbComConst.REG_KEY_RIP_VERSION
                    , Value) == AbComConst.NT_SUCCESS
                    && Value.ToString() == PropResource.propRipPrn.propRipVersion)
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
                exception.SetParameter(ex.Message);
                exception.NtErrOutWithDialog();
            }
            finally
            {
                exception.NtLogOut(1, LauncherStrings.de());
            }
            return retVal;
        }
    }
}
