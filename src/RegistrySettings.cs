/*
 * Holds format strings that the static constructor loads once from ResourceStrings, plus a lazily
 * created singleton that carries mutable paths and flags which launchers set and read. Each Build
 * method fills one format through String.Format, with the value taken from InitData.Instance or
 * from the caller. BuildRlpPath and BuildWebPath return an empty string when the argument equals
 * the default registry key. This lets a caller concatenate their results and simply lose a part
 * that is not needed. ValueHelper holds the one-line wrappers these methods use.
 */
using System;
using System.Windows.Forms;


using TelriVik;
using TelriVikCom.ComConst;
using TelriVikCom.Initialize;

namespace AppLaunch
{
    // Initialize of Value
    class RegistrySettings
    {
        /// <summary>
        /// These public static fields can be reassigned by any code, and every later Build call
        /// uses whatever value is current.
        /// </summary>
        public static String RlpRegistryPath;

        public static String WebRegistryPath;

        public static String RegKeyFormat;

        public static String BatchFormat;

        public static String SecondaryFormat;

        public static String ExecutableSuffix;

        public static String TertiaryFormat;

        public static String FinalArgument;

        public static String AuxiliaryValueOne;

        public static String AuxiliaryValueTwo;

        /// <summary>
        /// The only format field set to a literal empty string rather than read from resources.
        /// </summary>
        public static String Placeholder;

        public static String AuxiliaryValueThree;

        public static String AuxiliaryValueFour;

        public static String AuxiliaryValueFive;

        /// <summary>
        /// Created on the first read of Instance; the static constructor also sets it to null.
        /// </summary>
        private static RegistrySettings instance = null;
        private string webPath;
        private string rlpPath;
        private string packagePath;
        private string batchPath;
        /// <summary>
        /// isReady and isEnabled start false, and the string fields start null, until someone
        /// assigns them through the properties below.
        /// </summary>
        private bool isReady;
        private bool isEnabled;
        private RegistrySettings()
        {
        }
        public static RegistrySettings Instance
        {
            get
            {
                // Builds the instance on first access, so every caller shares one set of instance
                // fields.
                if (instance == null) { instance = new RegistrySettings(); }
			    return instance;
            }
		}

        public string FormatRegKey(string mode)
        {
			// The format's {0} placeholder receives the mode. For example, format "a{0}b" with
			// mode "M" gives "aMb". A placeholder of {1} or higher throws FormatException, because
			// only one argument is supplied.
			return  ValueHelper.FormatRegKeyText( RegKeyFormat, mode);
		}

        public string BuildRlpPath()
        {
			// When ArgRegRLP equals REG_KEY_DEF_RLP the whole RLP part is left out as an empty
			// string. Otherwise ArgRegRLP is read again from the same singleton and placed into
			// RlpRegistryPath.
			if (  ValueHelper.AreRlpKeysEqual(  ValueHelper.DefaultRlpKey(), ValueHelper.RlpArgumentOf(ValueHelper.InitDataForRlp())) ) {return "";}
			return  ValueHelper.FormatRlpPath( RlpRegistryPath, ValueHelper.RlpArgumentValue(ValueHelper.InitDataForRlpPath()));
		}

        public string BuildWebPath()
        {
			// Same rule as BuildRlpPath, using ArgRegWeb, REG_KEY_DEF_WEB and WebRegistryPath.
			if (  ValueHelper.AreWebKeysEqual(  ValueHelper.DefaultWebKey(), ValueHelper.WebArgumentOf(ValueHelper.InitDataForWeb())) ) {return "";}
			return  ValueHelper.FormatWebPath( WebRegistryPath, ValueHelper.WebArgumentValue(ValueHelper.InitDataForWebPath()));
		}

        public string BuildBatPath()
        {
			// Has no default-key check, so the batch part is always built. A null ArgBat fills {0}
			// with an empty string.
			return  ValueHelper.FormatBatPath( BatchFormat, ValueHelper.BatArgumentOf(ValueHelper.InitDataForBat()));
		}

        public string BuildSecondaryPath(string value)
        {
			return  ValueHelper.FormatSecondaryPath( SecondaryFormat, value);
		}

        public string BuildTertiaryPath(string value)
        {
			return  ValueHelper.FormatTertiaryPath( TertiaryFormat, value);
		}

        /// <summary>
        /// Returns the same static field that callers can also read directly as
        /// RegistrySettings.FinalArgument.
        /// </summary>
        public string GetFinalArgument()
        {
			return  FinalArgument;
		}

        public bool IsReady
        {
            get { return isReady; }
            set { isReady = value; }
		}

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
		}

        public string PackagePath
        {
            get { return packagePath; }
            set { packagePath = value; }
		}

        public string BatchPath
        {
            get { return batchPath; }
            set { batchPath = value; }
		}

        public string WebPath
        {
            get { return webPath; }
            set { webPath = value; }
		}

        public string RlpPath
        {
            get { return rlpPath; }
            set { rlpPath = value; }
		}

        /// <summary>
        /// Runs once, before the first use of any static member or of Instance, so every format is
        /// loaded before any Build method can run.
        /// </summary>
        static RegistrySettings()
        {
            RlpRegistryPath = ResourceStrings.dk();
            WebRegistryPath = ResourceStrings.dl();
            RegKeyFormat = ResourceStrings.dm();
            BatchFormat = ResourceStrings.dn();
            SecondaryFormat = ResourceStrings.dp();
            ExecutableSuffix = ResourceStrings.dq();
            TertiaryFormat = ResourceStrings.dr();
            FinalArgument = ResourceStrings.ds();
            AuxiliaryValueOne = ResourceStrings.dt();
            AuxiliaryValueTwo = ResourceStrings.du();
            Placeholder = "";
            AuxiliaryValueThree = ResourceStrings.dv();
            AuxiliaryValueFour = ResourceStrings.dw();
            AuxiliaryValueFive = ResourceStrings.dx();
            instance = null;
        }

        /// <summary>
        /// Pass-through helpers. All the InitDataFor methods return the same InitData singleton,
        /// and each Format method is a single-argument String.Format.
        /// </summary>
        internal class ValueHelper
        {
            public ValueHelper()
            {
            }
            internal static string FormatRegKeyText(string format, object value) { return String.Format(format, value); }

            internal static string DefaultRlpKey() { return TelriVikCom.ComConst.AbComConst.REG_KEY_DEF_RLP; }

            internal static object InitDataForRlp() { return TelriVikCom.Initialize.InitData.Instance; }

            internal static string RlpArgumentOf(object data) { return ((TelriVikCom.Initialize.InitData)data).ArgRegRLP; }

            internal static bool AreRlpKeysEqual(string first, string second) { return first == second; }

            internal static object InitDataForRlpPath() { return TelriVikCom.Initialize.InitData.Instance; }

            internal static string RlpArgumentValue(object data) { return ((TelriVikCom.Initialize.InitData)data).ArgRegRLP; }

            internal static string FormatRlpPath(string format, object value) { return String.Format(format, value); }

            internal static string DefaultWebKey() { return TelriVikCom.ComConst.AbComConst.REG_KEY_DEF_WEB; }

            internal static object InitDataForWeb() { return TelriVikCom.Initialize.InitData.Instance; }

            internal static string WebArgumentOf(object data) { return ((TelriVikCom.Initialize.InitData)data).ArgRegWeb; }

            internal static bool AreWebKeysEqual(string first, string second) { return first == second; }

            internal static object InitDataForWebPath() { return TelriVikCom.Initialize.InitData.Instance; }

            internal static string WebArgumentValue(object data) { return ((TelriVikCom.Initialize.InitData)data).ArgRegWeb; }

            internal static string FormatWebPath(string format, object value) { return String.Format(format, value); }

            internal static object InitDataForBat() { return TelriVikCom.Initialize.InitData.Instance; }

            internal static string BatArgumentOf(object data) { return ((TelriVikCom.Initialize.InitData)data).ArgBat; }

            internal static string FormatBatPath(string format, object value) { return String.Format(format, value); }

            internal static string FormatSecondaryPath(string format, object value) { return String.Format(format, value); }

            internal static string FormatTertiaryPath(string format, object value) { return String.Format(format, value); }
        }
	}
}
