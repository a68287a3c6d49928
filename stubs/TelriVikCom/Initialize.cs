// Stand-in for the maker's common library: the start-up data and the application initializer.
using System;
using TelriVikCom.ComConst;
using TelriVikCom.ConsoleLog;
using TelriVikCom.MiwsExcept;
using TelriVikCom.NtComDll;

namespace TelriVikCom.Initialize
{
    /// <summary>
    /// What the command line and the client setup hand on to the rest of the program.
    /// </summary>
    public class InitData
    {
        private static InitData instance;

        public static InitData Instance
        {
            get
            {
                if (instance == null) { instance = new InitData(); }
                return instance;
            }
        }

        public AbAppInitialize LogOutInstance { get; set; }
        public string ModeMiws { get; set; }
        public string ArgRegRLP { get; set; }
        public string ArgRegWeb { get; set; }
        public string ArgBat { get; set; }
        public string RegRLP { get; set; }
        public string RegWeb { get; set; }
    }

    public abstract class AbAppInitialize
    {
        // Command-line options after the mode: /rlp:KEY /web:KEY /bat:TEXT
        private const string ARG_RLP = "/rlp:";
        private const string ARG_WEB = "/web:";
        private const string ARG_BAT = "/bat:";

        protected string _moduleName;

        public abstract void setModuleName();

        /// <summary>
        /// Reads the mode and the options into InitData. False when there is no mode or an
        /// option is not known.
        /// </summary>
        public bool ArgNativeInitilize(int logType, string[] args)
        {
            InitData data = InitData.Instance;
            if (args == null || args.Length == 0)
            {
                return false;
            }
            data.ModeMiws = args[0];
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i].StartsWith(ARG_RLP)) { data.ArgRegRLP = args[i].Substring(ARG_RLP.Length); }
                else if (args[i].StartsWith(ARG_WEB)) { data.ArgRegWeb = args[i].Substring(ARG_WEB.Length); }
                else if (args[i].StartsWith(ARG_BAT)) { data.ArgBat = args[i].Substring(ARG_BAT.Length); }
                else { return false; }
            }
            data.RegRLP = data.ArgRegRLP == null ? null : AbComConst.REG_KEY_ROOT + data.ArgRegRLP;
            data.RegWeb = data.ArgRegWeb == null ? null : AbComConst.REG_KEY_ROOT + data.ArgRegWeb;
            LogOut(1, "log type " + logType + ", arguments: " + String.Join(" ", args));
            return true;
        }

        /// <summary>
        /// The client setup: the installation root must open.
        /// </summary>
        public bool InitilizeClientApp()
        {
            if (!NtComDllCtrl.IsExistKey(AbComConst.REG_LOCAL_MACHINE, AbComConst.REG_KEY_ROOT))
            {
                MiwsException exception = new MiwsException(GetType().Name + ".InitilizeClientApp");
                exception.SetParameter(MiwsException.OUT_MODE_ERROUT, "installation root not found: " + AbComConst.REG_KEY_ROOT);
                exception.NtOutwithMode();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes one line to the log file of the run.
        /// </summary>
        public void LogOut(int level, string text)
        {
            ConsoleSetting.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + _moduleName + " [" + level + "] " + text);
        }
    }
}
