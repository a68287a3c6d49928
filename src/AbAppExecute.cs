using System.ComponentModel;
using System.Diagnostics;

using AppLaunch;

namespace TelriVik.Launcher
{
    /// <summary>
    /// Base of the launchers. AppBootstrap calls initializeApp, then processStart, and
    /// processFinish at the end of the run.
    /// </summary>
    abstract class AbAppExecute
    {
        public virtual bool initializeApp()
        {
            return true;
        }

        public abstract bool processStart();

        public virtual void processFinish()
        {
        }

        /// <summary>
        /// Starts the program with the arguments, in workingFolder when useFolder is set, and with
        /// wait until it ends. Returns 1 when it started (and with wait, ran to its end), 0 when
        /// it could not be started.
        /// </summary>
        internal int startProgram(string program, string arguments, string workingFolder, bool wait, bool useFolder)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(program, arguments);
            startInfo.UseShellExecute = false;
            if (useFolder)
            {
                startInfo.WorkingDirectory = workingFolder;
            }
            try
            {
                using (Process process = Process.Start(startInfo))
                {
                    if (wait)
                    {
                        process.WaitForExit();
                    }
                }
            }
            catch (Win32Exception)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// LoadWebSettings leaves RlpPath null when the RLP key has no install folder; then the
        /// web install folder (WebPath) stands in for it.
        /// </summary>
        internal void fillMissingRlpPath()
        {
            if (RegistrySettings.Instance.RlpPath == null)
            {
                RegistrySettings.Instance.RlpPath = RegistrySettings.Instance.WebPath;
            }
        }
    }
}
