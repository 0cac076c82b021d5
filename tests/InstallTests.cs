/*
 * Runs each component's installation the way the wizard does, then its removal. A test sets the
 * SetupOptions flag or list for one part, calls Install, and checks the files, registry keys,
 * shortcuts and uninstall entries left behind. It then calls that part's own uninstall method and
 * checks they are gone. xUnit builds a new instance for every test, so the constructor runs
 * TestEnvironment.Prepare before each one. Launched commands are checked through cmd.log, and
 * message boxes through ShowsMessage.
 */
using iQuoteSetup.Enums;
using iQuoteSetup.Installers;
using iQuoteSetup.Models;
using iQuoteSetup.UserControls;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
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

        /// <summary>
        /// Program root under PercorsoProgrammaRoot; every finished installation must leave
        /// Uninstall.exe here.
        /// </summary>
        static string Root => Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote");

        /// <summary>
        /// Runs the whole installation on the calling thread through a new InstallationProgress
        /// page, disposed afterwards; the parts installed are those the test chose in SetupOptions
        /// beforehand.
        /// </summary>
        static void Install()
        {
            using (InstallationProgress page = new InstallationProgress())
                page.IniziaInstallazione();
        }

        /// <summary>
        /// Runs the action, closing the message box with the given caption that it shows; true when
        /// one was shown.
        /// </summary>
        static bool ShowsMessage(string caption, Action action)
        {
            bool shown = false;
            // A Windows Forms timer only ticks while this thread pumps messages, which a modal
            // message box inside the action does; if the action shows nothing modal, no tick may
            // run and the result stays false.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // The ToList copy is taken because closing a form removes it from
                    // Application.OpenForms during the loop; every form with the caption is
                    // closed, so boxes shown one after another are all dismissed.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Text == caption).ToList())
                    {
                        shown = true;
                        form.Close();
                    }
                };
                timer.Start();
                action();
            }
            return shown;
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
            // A non-null key means the uninstall entry under the client's GUID exists.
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
            // Only entries of type AutoCAD are kept from the search.
            SetupOptions.CadApplications = IQuoteCadInstaller.SearchAutoCAD().Where(a => a.tipo == SoftwareType.AutoCAD).ToList();
            SetupOptions.installCad = true;
            // A temporary folder with a space in its path, and a CAD template folder of its own.
            Program.TempFolder = Path.Combine(TestEnvironment.Root, "temp folder");
            Directory.CreateDirectory(Program.TempFolder);
            SetupOptions.PercorsoCadTemplatePath = Path.Combine(TestEnvironment.Root, "templates");
            // The preferences file is deleted first, so any template path found in it afterwards
            // was written by this installation.
            File.Delete(new Preferenze.Preferenze().LocalFilename);
            Install();

            string folder = Path.Combine(SetupOptions.PercorsoProgrammaCad, "R2024");
            Assert.True(File.Exists(Path.Combine(folder, "iQuoteAcad.dll")));
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(acad + @"\Applications\iQuoteCad"))
                Assert.Equal($@"{SetupOptions.PercorsoProgrammaCad}\R2024\iQuoteAcad.dll", key.GetValue("LOADER"));
            // TRUSTEDPATHS must hold the folder's last segment: for a folder ending in "/R2024"
            // the slashes become backslashes, the split gives "R2024", and that text is looked
            // for.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(acad + @"\Profiles\<<Unnamed Profile>>\Variables"))
                Assert.Contains(folder.Replace('/', '\\').Split('\\').Last(), key.GetValue("TRUSTEDPATHS").ToString());
            Assert.Contains(SetupOptions.PercorsoCadTemplatePath, File.ReadAllText(new Preferenze.Preferenze().LocalFilename));
            // Once installed, the 2024 release drops out of SearchAutoCAD's AutoCAD entries; after
            // the uninstall it is offered again.
            Assert.NotNull(TestEnvironment.Uninstall(Program.UninstallerCad2024));
            Assert.DoesNotContain(IQuoteCadInstaller.SearchAutoCAD(), a => a.tipo == SoftwareType.AutoCAD);
            Assert.True(IQuoteCadInstaller.CheckCADInstallazione());

            IQuoteCadInstaller.UninstallCad(VersioneCad.R2024, Guid.Parse(Program.UninstallerCad2024));
            Assert.False(IQuoteCadInstaller.CheckCADInstallazione());
            Assert.Null(Registry.LocalMachine.OpenSubKey(acad + @"\Applications\iQuoteCad"));
            Assert.Null(TestEnvironment.Uninstall(Program.UninstallerCad2024));
            Assert.False(Directory.Exists(folder));
            Assert.Contains(IQuoteCadInstaller.SearchAutoCAD(), a => a.tipo == SoftwareType.AutoCAD);
        }

        [Fact]
        public void IQuoteRevitAddInIsRegisteredAndRemoved()
        {
            // The 2025 add-in manifest in the common application data folder; its Assembly element
            // must start with the install folder.
            string manifest = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "Autodesk", "Revit", "Addins", "2025", "DranedexConsulting.iQuoteRevit.addin");
            SetupOptions.RevitApplications = IQuoteRevitInstaller.SearchRevit();
            SetupOptions.installRevit = true;
            Install();

            string folder = Path.Combine(SetupOptions.PercorsoProgrammaRevit, "R2025");
            Assert.True(File.Exists(Path.Combine(folder, "iQuoteRevit.dll")));
            Assert.Contains($"<Assembly>{folder}", File.ReadAllText(manifest));
            Assert.NotNull(TestEnvironment.Uninstall(Program.UninstallerRevit2025));
            // With the only seeded release now installed, the search returns nothing.
            Assert.Empty(IQuoteRevitInstaller.SearchRevit());
            Assert.True(IQuoteRevitInstaller.CheckRevitInstallazione());

            IQuoteRevitInstaller.UninstallRevit(VersioneRevit.R2025, Guid.Parse(Program.UninstallerRevit2025));
            Assert.False(IQuoteRevitInstaller.CheckRevitInstallazione());
            Assert.False(File.Exists(manifest));
            Assert.False(Directory.Exists(folder));
            Assert.Null(TestEnvironment.Uninstall(Program.UninstallerRevit2025));
            // The Applications key itself stays after the uninstall, since it opens here, but
            // holds no subkeys.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Dranedex Consulting\iQuoteRevit\Applications"))
                Assert.Empty(key.GetSubKeyNames());
            // Again, with the year's folder already gone.
            IQuoteRevitInstaller.UninstallRevit(VersioneRevit.R2025, Guid.Parse(Program.UninstallerRevit2025));
        }

        [Fact]
        public void AFailedPartIsShownAndGetsNoUninstallEntry()
        {
            // Revit 2026, whose package neither the server nor the local folder holds.
            SetupOptions.RevitApplications = new List<RevitApp> { new RevitApp { Descrizione = "Autodesk Revit 2026", versione = VersioneRevit.R2026 } };
            SetupOptions.installRevit = true;

            // True means a message box captioned with the InstallingRevit text appeared and was
            // closed, and Install then returned without throwing.
            Assert.True(ShowsMessage(Properties.Resources.InstallingRevit, Install));
            Assert.Null(TestEnvironment.Uninstall(Program.UninstallerRevit2026));
        }

        [Fact]
        public void LiveUpdateIsInstalledStartedAndRemoved()
        {
            SetupOptions.installLiveupdate = true;
            Install();

            string folder = SetupOptions.PercorsoProgrammaLiveUpdate;
            string log = Path.Combine(folder, "iQuoteLiveUpdate.log");
            // The installer starts the program without waiting for it, so the test polls up to 100
            // times at 100 ms, about ten seconds, for its log to appear.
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

            // Installed again, its folder then removed by hand: the uninstall still ends.
            Install();
            for (int i = 0; i < 100 && !File.Exists(log); i++)
                Thread.Sleep(100);
            // Deleting the folder by hand checks that the uninstall still completes and drops its
            // entry when the files are already gone.
            Directory.Delete(folder, true);
            IQuoteLiveUpdateInstaller.UninstallLiveUpdate();
            Assert.Null(TestEnvironment.Uninstall(Program.UninstallerLiveUpdate));
        }

        [Fact]
        public void ServerInstallRunsUpToTheServiceStep()
        {
            SetupOptions.installBackoffice = true;
            // Record.Exception returns what Install throws instead of failing the test, so the
            // steps done before it can still be checked.
            Exception error = Record.Exception(Install);

            // Mono has no service manager: ServiceController.GetServices is not implemented.
            Assert.IsType<NotImplementedException>(error);
            Assert.Contains(@"WebDeploy_amd64_en-US.msi", CmdLog);
            Assert.True(File.Exists(Path.Combine(SetupOptions.LibraryPathServer, "Library", "library.xml")));
        }

        [Fact]
        public void WebDeployTakesTheInstallerOfTheSystemsWidth()
        {
            // Passing false runs the x86 package with /qn /norestart, where the server install ran
            // amd64; TrimEnd drops trailing whitespace so EndsWith meets the last logged command.
            Assert.True(WebDeployController.InstallWebDeploy(false));
            Assert.EndsWith("WebDeploy_x86_en-US.msi /qn /norestart", CmdLog.TrimEnd());
        }
    }
}
