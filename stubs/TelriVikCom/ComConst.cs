// Stand-in for the maker's common library: the constants that the launcher names.
// The values are the stand-in's own.
namespace TelriVikCom.ComConst
{
    public class AbComConst
    {
        // Start modes, the launcher's first argument.
        public const string MODE_LICENSE = "license";
        public const string MODE_PROGRAMDL = "programdl";
        public const string MODE_PROFILEDL = "profiledl";
        public const string MODE_RIPEXE = "ripexe";
        public const string MODE_PRINTERMANAGER = "printermanager";
        public const string MODE_PROFILEMANAGER = "profilemanager";
        public const string MODE_AGLICENSEPAGE = "aglicensepage";

        // Registry: the installation root and the keys and values below it.
        public const uint REG_LOCAL_MACHINE = 0x80000002;
        public const string REG_KEY_ROOT = @"SOFTWARE\TelriVik\";
        public const string REG_KEY_DEF_WEB = "Web";
        public const string REG_KEY_DEF_RLP = "RLP";
        public const string REG_KEY_INSTALLDIR = "InstallDir";
        public const string REG_KEY_BINDIR = "BinDir";
        public const string REG_KEY_RIP_VERSION = "RipVersion";
        public const string REG_KEY_MIWS_SETTING = "MiwsSetting";
        public const int REG_MAX_KEY_SIZE = 512;
        public const int NT_SUCCESS = 0;

        // Access level of a registry check: the users' level needs no administrator rights.
        public const int RLP_ADMIN_CHECK_USERS = 0;

        // Parts of the cutter and printer DLL names.
        public const string MMK_CUTDLL_NAME1 = "Rip";
        public const string MMK_CUTDLL_NAME2 = "Cut";
        public const string MMK_CUTDLL_NAME3 = "Ctl";
        public const string MMK_CUTDLL_NAME4 = ".dll";
        public const string MMK_PRNDLL_NAME1 = "Rip";
        public const string MMK_PRNDLL_NAME2 = "Prn";
        public const string MMK_PRNDLL_NAME3 = "Ctl";
        public const string MMK_PRNDLL_NAME4 = ".dll";

        public const string UNZIP_TEMP_FOLDER = "AppLaunchUnzip";
        public const string BACKUP_PROGRAM_FOLDER = "Backup";

        // User groups handed to the RIP program.
        public const string RLP_ARG_G_ADMIN = "admin";
        public const string RLP_ARG_G_USERS = "users";

        // Log types: each names its own log file.
        public enum NtLogType { Launcher = 1 }
        public const NtLogType NT_LOG_ST_LANC = NtLogType.Launcher;

        // Step marks of the start-up and the caption of its dialog.
        public const string P1 = "step 1 (log file)";
        public const string P2 = "step 2 (arguments)";
        public const string P3 = "step 3 (arguments read)";
        public const string P4 = "step 4 (client setup)";
        public const string P5 = "step 5 (licence records)";
        public const string P6 = "step 6 (installation)";
        public const string P7 = "step 7 (install folders)";
        public const string P8 = "step 8 (mode)";
        public const string P9 = "step 9 (launcher setup)";
        public const string PA = "step 10 (launched)";
        public const string PB = "AppLaunch";
    }
}
