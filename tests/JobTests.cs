using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AppLaunch.Tests
{
    /// <summary>
    /// The launcher's jobs, each a run of AppLaunch.exe against a stand-in installation of its own.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// These are passed on every run; the records show them forwarded word for word to the
        /// programs that get started.
        /// </summary>
        private const string Rlp = "/rlp:RLP";
        private const string Web = "/web:Web";

        [Fact]
        public void LicenceModeStartsTheLicenceProgramAndWaitsForIt()
        {
            using (Installation installation = new Installation())
            {
                // The file's write time must not be later than the "WebLauncher.processStart: end"
                // log line, which shows that the launcher logs that line only after License.exe
                // has ended.
                installation.Launch("license", Rlp, Web);

                string[] record = Assert.Single(installation.Records);
                Assert.Equal("License.exe", record[0]);
                Assert.Equal(installation.Folder + "/web/License.exe /rlp:RLP /web:Web", record[2]);
                Assert.True(File.GetLastWriteTime(installation.RecordFile) <= installation.LogTime("WebLauncher.processStart: end"));
            }
        }

        /// <summary>
        /// Each web mode maps to its own program in the web folder, and the arguments are forwarded
        /// the same way as for the licence mode.
        /// </summary>
        [Theory]
        [InlineData("programdl", "Setup.exe")]
        [InlineData("profiledl", "ProfileDownload.exe")]
        [InlineData("aglicensepage", "LicensePage.exe")]
        public void WebModesStartTheirProgramFromTheWebFolder(string mode, string program)
        {
            using (Installation installation = new Installation())
            {
                installation.Launch(mode, Rlp, Web);

                string[] record = Assert.Single(installation.Records);
                Assert.Equal(program, record[0]);
                Assert.Equal(installation.Folder + "/web/" + program + " /rlp:RLP /web:Web", record[2]);
            }
        }

        [Fact]
        public void RipModeRunsTheLicenceProgramThenTheRipProgramInItsFolder()
        {
            using (Installation installation = new Installation())
            {
                // The src= word picks the program to run. The words around it are passed on to
                // that program.
                installation.Launch("ripexe", Rlp, Web, "/bat:first src=Rip.exe last");

                string[][] records = installation.Records;
                // The licence program always runs first, and the program named by src= runs
                // second, in the rip folder.
                Assert.Equal(new[] { "License.exe", "Rip.exe" }, records.Select(r => r[0]));
                Assert.Equal(installation.Folder + "/rip", records[1][1]);
                // The expected group depends on whether the test process itself has administrator
                // rights.
                string group = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator) ? "admin" : "users";
                // One or more spaces follow "first last" because the joined arguments keep a
                // trailing space. Only /rlp is passed on, followed by a 32-digit hex key and the
                // group.
                Assert.Matches("^" + Regex.Escape(installation.Folder + "/rip/Rip.exe first last") + " +/rlp:RLP /key:[0-9a-f]{32} /group:" + group + "$", records[1][2]);
            }
        }

        [Fact]
        public void RipModeWithAPackageUnpacksBacksUpAndStartsItsProgram()
        {
            using (Installation installation = new Installation())
            {
                string package = Path.Combine(installation.Folder, "package.zip");
                // A src= that points to a .zip file takes the package path instead of starting
                // that file directly.
                installation.Launch("ripexe", Rlp, Web, "/bat:src=" + package + " opt=1");

                string[][] records = installation.Records;
                Assert.Equal(new[] { "License.exe", "RipSetup.exe" }, records.Select(r => r[0]));
                // Exactly one copy of package.zip must exist somewhere under rip/Backup, and its
                // path is the value passed as /backup.
                string backup = Assert.Single(Directory.GetFiles(Path.Combine(installation.Folder, "rip", "Backup"), "package.zip", SearchOption.AllDirectories));
                // RipSetup.exe is started from an unzip folder under TMPDIR. It gets the mode, the
                // quoted /bat argument, the backup path and the launcher path.
                Assert.Equal(installation.TempFolder + "/AppLaunchUnzip/RipSetup.exe /mode:ripexe \"/bat:src=" + package + " opt=1\" /backup:" + backup
                    + " /from:AppLaunch /launcher:" + Installation.LauncherExe + " /run", records[1][2]);
                Assert.False(File.Exists(package));
            }
        }

        /// <summary>
        /// Neither manager mode starts License.exe. The printer manager passes /group:admin and the
        /// profile manager passes /group:users, whatever the test process's rights.
        /// </summary>
        [Fact]
        public void ManagerModesStartTheRipProgramWithoutTheLicenceCheck()
        {
            using (Installation installation = new Installation())
            {
                installation.Launch("printermanager", Rlp, Web, "/bat:src=Rip.exe");
                installation.Launch("profilemanager", Rlp, Web, "/bat:src=Rip.exe");

                string[][] records = installation.Records;
                Assert.Equal(new[] { "Rip.exe", "Rip.exe" }, records.Select(r => r[0]));
                Assert.EndsWith("/group:admin", records[0][2]);
                Assert.EndsWith("/group:users", records[1][2]);
            }
        }

        [Fact]
        public void LicenceMigrationCopiesTheCopyCatDataIntoDefaultRecords()
        {
            using (Installation installation = new Installation())
            {
                // Seeds the CopyCat key, whose values the licence run is expected to copy into the
                // RLP records.
                installation.SetValue("CopyCat", "SerialKey", "SERIAL-1");
                installation.SetValue("CopyCat", "CancelKey", "77");

                installation.Launch("license", Rlp, Web);

                // The serial key moves into the printer record, which gets RIP version 1.0 and
                // format 2. The cancel key moves into the cutter record, which gets format 1.
                Assert.Equal("SERIAL-1", installation.Value("RLP/PropRipPrn", "SerialKey"));
                Assert.Equal("1.0", installation.Value("RLP/PropRipPrn", "RipVersion"));
                Assert.Equal("2", installation.Value("RLP/PropRipPrn", "FormatVersion"));
                Assert.Equal("77", installation.Value("RLP/PropRipCut", "CancelKey"));
                Assert.Equal("1", installation.Value("RLP/PropRipCut", "FormatVersion"));
                Assert.Single(installation.Records);
            }
        }

        [Fact]
        public void LicenceMigrationSavesTheCopyCatRecordAndDeletesTheSettingEntry()
        {
            using (Installation installation = new Installation())
            {
                // With CopyCat gone and MiwsSetting set on the root key (the empty key name maps
                // to telrivik/values.xml), the run must save a new CopyCat record.
                installation.DeleteKey("CopyCat");
                installation.SetValue("", "MiwsSetting", "1");
                // Without a RIP version the installation check, which would find the printer
                // record's version differ, passes.
                installation.SetValue("RLP", "RipVersion", null);

                installation.Launch("license", Rlp, Web);

                // The setting entry is removed, and the new CopyCat record holds cancel key "0".
                Assert.Null(installation.Value("", "MiwsSetting"));
                Assert.Equal("0", installation.Value("CopyCat", "CancelKey"));
                Assert.Single(installation.Records);
            }
        }
    }
}
