using iQuoteSetup.Enums;
using iQuoteSetup.Installers;
using iQuoteSetup.UserControls;
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace iQuoteSetup.Tests
{
    /// <summary>
    /// Each component installed through InstallationProgress as the wizard runs it, against the
    /// stand-in package server and the seeded AutoCAD 2024 and Revit 2025, then removed as its
    /// uninstall switch removes it.
    /// </summary>
    public class InstallTests
    {
        public InstallTests() => TestEnvironment.Prepare();

        static string Root => Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote");

        static void Install()
        {
            using (InstallationProgress page = new InstallationProgress())
                page.IniziaInstallazione();
        }

        static string CmdLog => File.ReadAllText(Path.Combine(TestEnvironment.Root, "cmd.log"));

        [Fact]
        public void IQuoteWinIsInstalledFoundAndRemoved()
        {
            SetupOptions.installWin = true;
            Install();

            Assert.True(IQuoteWinInstaller.CheckClientInstallazione());
            Assert.True(File.Exists(Path.Combine(Preferenze.Preferenze.AppLocalPath, "iQuote", "iQuoteWin.pref")));
            Assert.True(File.Exists(Path.Combine(SetupOptions.LibraryPathLocal, "Library", "library.xml")));
            Assert.True(File.Exists(Path.Combine(TestEnvironment.Root, "iQuoteWin.lnk")));
            Assert.NotNull(TestEnvironment.Uninstall(Program.UninstallerClient));
            // The end of every installation: the uninstaller in the program root, no temporary folder.
            Assert.True(File.Exists(Path.Combine(Root, "Uninstall.exe")));
            Assert.False(Directory.Exists(Program.TempFolder));

            IQuoteWinInstaller.UninstallClient();
            Assert.False(IQuoteWinInstaller.CheckClientInstallazione());
            Assert.Null(TestEnvironment.Uninstall(Program.UninstallerClient));
            Assert.False(File.Exists(Path.Combine(TestEnvironment.Root, "iQuoteWin.lnk")));
        }

        [Fact]
        public void IQuoteCadIsRegisteredInAutoCadAndRemoved()
        {
            const string acad = @"SOFTWARE\Autodesk\AutoCAD\R24.3\ACAD-7101:409";
            SetupOptions.CadApplications = IQuoteCadInstaller.SearchAutoCAD().Where(a => a.tipo == SoftwareType.AutoCAD).ToList();
            SetupOptions.installCad = true;
            Install();

            string folder = Path.Combine(SetupOptions.PercorsoProgrammaCad, "R2024");
            Assert.True(File.Exists(Path.Combine(folder, "iQuoteAcad.dll")));
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(acad + @"\Applications\iQuoteCad"))
                Assert.Equal($@"{SetupOptions.PercorsoProgrammaCad}\R2024\iQuoteAcad.dll", key.GetValue("LOADER"));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(acad + @"\Profiles\<<Unnamed Profile>>\Variables"))
                Assert.Contains(folder.Replace('/', '\\').Split('\\').Last(), key.GetValue("TRUSTEDPATHS").ToString());
            Assert.NotNull(TestEnvironment.Uninstall(Program.UninstallerCad2024));
            Assert.DoesNotContain(IQuoteCadInstaller.SearchAutoCAD(), a => a.tipo == SoftwareType.AutoCAD);

            IQuoteCadInstaller.UninstallCad(VersioneCad.R2024, Guid.Parse(Program.UninstallerCad2024));
            Assert.Null(Registry.LocalMachine.OpenSubKey(acad + @"\Applications\iQuoteCad"));
            Assert.Null(TestEnvironment.Uninstall(Program.UninstallerCad2024));
            Assert.False(Directory.Exists(folder));
            Assert.Contains(IQuoteCadInstaller.SearchAutoCAD(), a => a.tipo == SoftwareType.AutoCAD);
        }

        [Fact]
        public void IQuoteRevitAddInIsRegisteredAndRemoved()
        {
            string manifest = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "Autodesk", "Revit", "Addins", "2025", "DranedexConsulting.iQuoteRevit.addin");
            SetupOptions.RevitApplications = IQuoteRevitInstaller.SearchRevit();
            SetupOptions.installRevit = true;
            Install();

            string folder = Path.Combine(SetupOptions.PercorsoProgrammaRevit, "R2025");
            Assert.True(File.Exists(Path.Combine(folder, "iQuoteRevit.dll")));
            Assert.Contains($"<Assembly>{folder}", File.ReadAllText(manifest));
            Assert.NotNull(TestEnvironment.Uninstall(Program.UninstallerRevit2025));
            Assert.Empty(IQuoteRevitInstaller.SearchRevit());

            IQuoteRevitInstaller.UninstallRevit(VersioneRevit.R2025, Guid.Parse(Program.UninstallerRevit2025));
            Assert.False(File.Exists(manifest));
            Assert.False(Directory.Exists(folder));
            Assert.Null(TestEnvironment.Uninstall(Program.UninstallerRevit2025));
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Dranedex Consulting\iQuoteRevit\Applications"))
                Assert.Empty(key.GetSubKeyNames());
        }

        [Fact]
        public void LiveUpdateIsInstalledStartedAndRemoved()
        {
            SetupOptions.installLiveupdate = true;
            Install();

            string folder = SetupOptions.PercorsoProgrammaLiveUpdate;
            string log = Path.Combine(folder, "iQuoteLiveUpdate.log");
            for (int i = 0; i < 100 && !File.Exists(log); i++)
                Thread.Sleep(100);
            Assert.Contains("started /Silent", File.ReadAllText(log));
            Assert.True(File.Exists(Path.Combine(TestEnvironment.Root, "iQuote LiveUpdate.lnk")));
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"))
                Assert.Contains("iQuoteLiveUpdate.exe", key.GetValue("iQuoteLiveUpdate").ToString());
            Assert.True(IQuoteLiveUpdateInstaller.CheckLiveUpdateInstallazione());

            IQuoteLiveUpdateInstaller.UninstallLiveUpdate();
            Assert.False(IQuoteLiveUpdateInstaller.CheckLiveUpdateInstallazione());
            Assert.False(Directory.Exists(folder));
            Assert.Null(TestEnvironment.Uninstall(Program.UninstallerLiveUpdate));
        }

        [Fact]
        public void ServerInstallRunsUpToTheServiceStep()
        {
            SetupOptions.installBackoffice = true;
            Exception error = Record.Exception(Install);

            // Mono has no service manager: ServiceController.GetServices is not implemented.
            Assert.IsType<NotImplementedException>(error);
            Assert.Contains(@"WebDeploy_amd64_en-US.msi", CmdLog);
            Assert.True(File.Exists(Path.Combine(SetupOptions.LibraryPathServer, "Library", "library.xml")));
        }

        [Fact]
        public void WebDeployTakesTheInstallerOfTheSystemsWidth()
        {
            Assert.True(WebDeployController.InstallWebDeploy(false));
            Assert.EndsWith("WebDeploy_x86_en-US.msi /qn /norestart", CmdLog.TrimEnd());
        }
    }
}
