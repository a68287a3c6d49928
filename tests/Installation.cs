using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace AppLaunch.Tests
{
    /// <summary>
    /// A stand-in installation in a folder of its own, laid out by stubs/layout-install.sh, and
    /// runs of AppLaunch.exe against it (Mono's registry and the temp folder in that folder).
    /// </summary>
    sealed class Installation : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "AppLaunchTests", Guid.NewGuid().ToString("N"));

        public Installation()
        {
            string script = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(script, "stubs", "layout-install.sh")))
            {
                script = Path.GetDirectoryName(script.TrimEnd('/'));
            }
            Run(new ProcessStartInfo("bash", Quote(Path.Combine(script, "stubs", "layout-install.sh")) + " " + Quote(Folder)));
            Directory.CreateDirectory(TempFolder);
        }

        public string TempFolder { get { return Path.Combine(Folder, "tmp"); } }

        public string RegistryFolder { get { return Path.Combine(Folder, "registry"); } }

        public string RecordFile { get { return Path.Combine(TempFolder, "StandIn.record"); } }

        public static string LauncherExe { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppLaunch.exe"); } }

        /// <summary>
        /// The stand-in program's record lines: name, working folder, command line.
        /// </summary>
        public string[][] Records
        {
            get
            {
                if (!File.Exists(RecordFile)) { return new string[0][]; }
                return File.ReadAllLines(RecordFile).Select(line => line.Split('\t')).ToArray();
            }
        }

        public void Launch(params string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", Quote(LauncherExe) + " " + String.Join(" ", args.Select(Quote)));
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = RegistryFolder;
            info.EnvironmentVariables["TMPDIR"] = TempFolder;
            Run(info);
        }

        /// <summary>
        /// The time of the first log line that ends with the text.
        /// </summary>
        public DateTime LogTime(string text)
        {
            string line = File.ReadAllLines(Path.Combine(TempFolder, "TelriVikLauncher.log")).First(l => l.EndsWith(text));
            return DateTime.ParseExact(line.Substring(0, 23), "yyyy-MM-dd HH:mm:ss.fff", null);
        }

        /// <summary>
        /// A string value of a key under the installation root, read from Mono's registry files;
        /// null when there is none.
        /// </summary>
        public string Value(string key, string name)
        {
            string file = ValuesFile(key);
            if (!File.Exists(file)) { return null; }
            return XDocument.Load(file).Root.Elements("value").Where(e => (string)e.Attribute("name") == name).Select(e => e.Value).FirstOrDefault();
        }

        /// <summary>
        /// Sets a string value, or with null removes it.
        /// </summary>
        public void SetValue(string key, string name, string value)
        {
            string file = ValuesFile(key);
            XElement values = File.Exists(file) ? XDocument.Load(file).Root : new XElement("values");
            values.Elements("value").Where(e => (string)e.Attribute("name") == name).Remove();
            if (value != null)
            {
                values.Add(new XElement("value", new XAttribute("name", name), new XAttribute("type", "string"), value));
            }
            File.WriteAllText(file, values.ToString());
        }

        public void DeleteKey(string key)
        {
            Directory.Delete(Path.GetDirectoryName(ValuesFile(key)), true);
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }

        // Mono keeps a key's values in values.xml in the key's folder, named in lower case.
        private string ValuesFile(string key)
        {
            return Path.Combine(RegistryFolder, "LocalMachine", "software", "telrivik", key.ToLowerInvariant(), "values.xml");
        }

        private static string Quote(string text)
        {
            return "\"" + text + "\"";
        }

        private static void Run(ProcessStartInfo info)
        {
            info.UseShellExecute = false;
            using (Process process = Process.Start(info))
            {
                if (!process.WaitForExit(60000))
                {
                    process.Kill();
                    throw new TimeoutException(info.FileName + " " + info.Arguments);
                }
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(info.FileName + " " + info.Arguments + " ended with " + process.ExitCode);
                }
            }
        }
    }
}
