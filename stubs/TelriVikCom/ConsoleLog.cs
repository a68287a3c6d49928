// Stand-in for the maker's common library: the log file of a run.
using System;
using System.IO;
using TelriVikCom.ComConst;

namespace TelriVikCom.ConsoleLog
{
    public class ConsoleSetting
    {
        private static string logFile;

        /// <summary>
        /// Starts the log file of this run in the temp folder, named after the log type.
        /// </summary>
        public bool SetLogFile(int logType)
        {
            try
            {
                string path = Path.Combine(Path.GetTempPath(), "TelriVik" + (AbComConst.NtLogType)logType + ".log");
                File.WriteAllText(path, "");
                logFile = path;
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        internal static void WriteLine(string line)
        {
            if (logFile != null)
            {
                File.AppendAllText(logFile, line + Environment.NewLine);
            }
        }
    }
}
