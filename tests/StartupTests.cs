using System;
using System.IO;
using TelriVikCom.ComConst;
using TelriVikCom.Initialize;
using Xunit;

namespace AppLaunch.Tests
{
    /// <summary>
    /// One stand-in installation for the start-up steps that run in this process. Mono reads
    /// MONO_REGISTRY_PATH once, at the process's first registry access, which comes after this.
    /// </summary>
    public sealed class ProcessInstallation : IDisposable
    {
        internal readonly Installation Installation = new Installation();

        public ProcessInstallation()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Installation.RegistryFolder);
        }

        public void Dispose()
        {
            Installation.Dispose();
        }
    }

    /// <summary>
    /// The start-up steps whose failures are logged (OUT_MODE_ERROUT), run in this process.
    /// </summary>
    public class StartupTests : IClassFixture<ProcessInstallation>
    {
        private readonly Installation installation;

        public StartupTests(ProcessInstallation fixture)
        {
            installation = fixture.Installation;
            InitData.Instance.RegRLP = AbComConst.REG_KEY_ROOT + "RLP";
            InitData.Instance.RegWeb = AbComConst.REG_KEY_ROOT + "Web";
        }

        [Fact]
        public void InstallationCheckFailsWhenTheRipVersionsDiffer()
        {
            // The layout's printer record still holds the default RIP version.
            Assert.False(new AppInitializer().VerifyInstallation());
        }

        [Fact]
        public void InstallationCheckPassesWhenACheckFindsSomethingMissing()
        {
            string dll = Path.Combine(installation.Folder, "rip", "bin", "RipCutCtl.dll");
            File.Move(dll, dll + ".away");
            try
            {
                Assert.True(new AppInitializer().VerifyInstallation());
            }
            finally
            {
                File.Move(dll + ".away", dll);
            }
        }

        [Fact]
        public void UnknownModeGivesNoLauncher()
        {
            InitData.Instance.ModeMiws = "unknown";
            Assert.Null(new LauncherFactory().CreateLauncher());
        }

        [Fact]
        public void InstallFoldersFailWithoutTheWebInstallFolder()
        {
            InitData.Instance.RegWeb = AbComConst.REG_KEY_ROOT + "NoWeb";
            Assert.False(new AppInitializer().LoadWebSettings());
        }

        [Fact]
        public void InstallFoldersPassWithoutTheRlpInstallFolder()
        {
            InitData.Instance.RegRLP = AbComConst.REG_KEY_ROOT + "NoRLP";

            Assert.True(new AppInitializer().LoadWebSettings());
            Assert.Equal(installation.Folder + "/web", RegistrySettings.Instance.WebPath);
            Assert.Null(RegistrySettings.Instance.RlpPath);
        }
    }
}
