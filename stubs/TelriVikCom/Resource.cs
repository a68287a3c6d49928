// Stand-in for the maker's common library: the licence records and their registry storage.
using System;
using System.IO;
using System.Security;
using Microsoft.Win32;
using TelriVikCom.ComConst;
using TelriVikCom.NtComDll;

namespace TelriVikCom.Properties.Resource
{
    /// <summary>
    /// One licence record. A new record holds the defaults of an unlicensed installation.
    /// </summary>
    public class PropResource
    {
        public string propAuthDate = "";
        public string propCancelKey = "0";
        public string propFormatVersion = "0";
        public string propLocaleID = "0";
        public string propPcID = "";
        public string propProductNo = "";
        public string propRipVersion = "";
        public string propSerialKey = "";

        public static PropResource propCopyCat = new PropResource();
        public static PropResource propRipPrn = new PropRipPrn();
        public static PropResource propRipCut = new PropRipCut();
        public static readonly PropResource propResourceDef = new PropResource();

        // The registry value names of the fields, in the order of Values.
        internal static readonly string[] ValueNames =
            { "AuthDate", "CancelKey", "FormatVersion", "LocaleID", "PcID", "ProductNo", "RipVersion", "SerialKey" };

        internal string[] Values
        {
            get { return new string[] { propAuthDate, propCancelKey, propFormatVersion, propLocaleID, propPcID, propProductNo, propRipVersion, propSerialKey }; }
            set
            {
                propAuthDate = value[0];
                propCancelKey = value[1];
                propFormatVersion = value[2];
                propLocaleID = value[3];
                propPcID = value[4];
                propProductNo = value[5];
                propRipVersion = value[6];
                propSerialKey = value[7];
            }
        }
    }

    public class PropRipPrn : PropResource
    {
        public string propMyFormatVersion { get { return "2"; } }
    }

    public class PropRipCut : PropResource
    {
        public string propMyFormatVersion { get { return "1"; } }
    }

    /// <summary>
    /// Loads the records from the registry into PropResource and writes them back: the copycat
    /// record under the installation root, the printer and cutter records under the RLP key.
    /// </summary>
    public class PropResourceIO
    {
        private const string COPYCAT_KEY = AbComConst.REG_KEY_ROOT + "CopyCat";
        private const string PRN_KEY = @"\PropRipPrn";
        private const string CUT_KEY = @"\PropRipCut";

        public bool CheckMiwsEnvInfo()
        {
            return NtComDllCtrl.IsExistKey(AbComConst.REG_LOCAL_MACHINE, COPYCAT_KEY);
        }

        public bool SetupPropCopyCat()
        {
            return Load(COPYCAT_KEY, PropResource.propCopyCat);
        }

        public bool SetupPropRipPrn(string regRLP)
        {
            return regRLP != null && Load(regRLP + PRN_KEY, PropResource.propRipPrn);
        }

        public bool SetupPropRipCut(string regRLP)
        {
            return regRLP != null && Load(regRLP + CUT_KEY, PropResource.propRipCut);
        }

        public bool SavePropCopyCat()
        {
            return Save(COPYCAT_KEY, PropResource.propCopyCat);
        }

        public bool SavePropRipPrn(string regRLP)
        {
            return regRLP != null && Save(regRLP + PRN_KEY, PropResource.propRipPrn);
        }

        public bool SavePropRipCut(string regRLP)
        {
            return regRLP != null && Save(regRLP + CUT_KEY, PropResource.propRipCut);
        }

        /// <summary>
        /// The record is changed only when every value can be read.
        /// </summary>
        private static bool Load(string key, PropResource record)
        {
            using (RegistryKey subKey = NtComDllCtrl.OpenKey(AbComConst.REG_LOCAL_MACHINE, key, false))
            {
                if (subKey == null)
                {
                    return false;
                }
                string[] values = new string[PropResource.ValueNames.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = subKey.GetValue(PropResource.ValueNames[i]) as string;
                    if (values[i] == null)
                    {
                        return false;
                    }
                }
                record.Values = values;
                return true;
            }
        }

        private static bool Save(string key, PropResource record)
        {
            try
            {
                using (RegistryKey subKey = Registry.LocalMachine.CreateSubKey(key))
                {
                    string[] values = record.Values;
                    for (int i = 0; i < values.Length; i++)
                    {
                        subKey.SetValue(PropResource.ValueNames[i], values[i]);
                    }
                }
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (SecurityException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
