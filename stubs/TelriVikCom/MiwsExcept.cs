// Stand-in for the maker's common library: the exception that carries an error to the log or
// a dialog.
using System;
using System.Windows.Forms;
using TelriVikCom.ComConst;
using TelriVikCom.Initialize;

namespace TelriVikCom.MiwsExcept
{
    public class MiwsException : Exception
    {
        public const int OUT_MODE_ERROUT = 0;
        public const int OUT_MODE_ERRDIALG = 1;

        private const int LEVEL_ERROR = 0;

        private readonly string owner;
        private int outMode = OUT_MODE_ERROUT;
        private string parameter;

        public MiwsException(string owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Writes a line under the owner's name through the initializer registered in InitData;
        /// nothing is written before one is registered.
        /// </summary>
        public void NtLogOut(int level, string text)
        {
            AbAppInitialize logOut = InitData.Instance.LogOutInstance;
            if (logOut != null)
            {
                logOut.LogOut(level, owner + ": " + text);
            }
        }

        public void SetParameter(int mode, string text)
        {
            outMode = mode;
            parameter = text;
        }

        public void SetParameter(string text)
        {
            parameter = text;
        }

        /// <summary>
        /// An error line in the log, and with OUT_MODE_ERRDIALG a dialog as well.
        /// </summary>
        public DialogResult NtOutwithMode()
        {
            if (outMode == OUT_MODE_ERRDIALG)
            {
                return NtErrOutWithDialog();
            }
            NtLogOut(LEVEL_ERROR, parameter);
            return DialogResult.None;
        }

        public DialogResult NtErrOutWithDialog()
        {
            NtLogOut(LEVEL_ERROR, parameter);
            return MessageBox.Show(parameter, AbComConst.PB, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
