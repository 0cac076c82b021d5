/*
 * Runs the setup's install phase inside a WinForms control, with every step running synchronously
 * on the UI thread. After each label or bar change it calls Application.DoEvents so the window
 * repaints between blocking calls. IniziaInstallazione reads the SetupOptions flags and runs each
 * selected part through its Installa* method. It shows a message box for a part that does not
 * return ReturnCode.Ok and registers uninstall entries only for parts that succeed. MainPB counts
 * whole parts, while InstallationPB shows progress inside the part that is running. After the
 * parts, the running executable is copied as Uninstall.exe, which the uninstall entries point to
 * with their own switches; then folder rights are set and the temporary folder is deleted.
 */
using iQuoteSetup.Enums;
using iQuoteSetup.Installers;
using iQuoteSetup.Models;
using iQuoteSetup.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace iQuoteSetup.UserControls
{
    public partial class InstallationProgress : UserControl
    {
        /// <summary>
        /// Public flag that Initialize sets to true. No code in this control reads it, and
        /// Initialize has no other effect, so calling Initialize again changes nothing.
        /// </summary>
        public bool isInitialized = false;
        /// <summary>
        /// Only builds the designer layout between two log lines. No install work starts here; that
        /// waits until IniziaInstallazione is called.
        /// </summary>
        public InstallationProgress()
        {
            Log.Write("Starting InstallationProgress Constructor", LogFileLevel.Normal, "InstallationProgress", "InstallationProgress");

            InitializeComponent();

            Log.Write("Ending InstallationProgress Constructor", LogFileLevel.Normal, "InstallationProgress", "InstallationProgress");
        }

        public void Initialize()
        {
            if (isInitialized == false)
            {
                isInitialized = true;
            }
        }


        /// <summary>
        /// Runs the whole install on the calling thread and returns only after the last step. It
        /// must run on the UI thread because it sets control properties directly. DoEvents also
        /// dispatches any other pending window events while a step is in progress. Exceptions from
        /// Guid.Parse, File.Copy or the helpers called here are not caught in this method, so one
        /// of them ends the run before the later steps.
        /// </summary>
        public void IniziaInstallazione()
        {
            Log.Write("Starting IniziaInstallazione", LogFileLevel.Normal, "InstallationProgress", "IniziaInstallazione");

            MainPB.Value = 0;
            // MainPB gets one step for each selected part plus two fixed steps, which are taken
            // after the uninstaller copy and after the temporary folder cleanup. Example: with
            // only installBackoffice and installCad set, Maximum is 2 + 1 + 1 = 4. The increments
            // at the end of those two blocks and the two final increments then bring Value exactly
            // to 4.
            MainPB.Maximum = 2;
            MainPB.Maximum = SetupOptions.installBackoffice ? MainPB.Maximum + 1 : MainPB.Maximum;
            MainPB.Maximum = SetupOptions.installWin ? MainPB.Maximum + 1 : MainPB.Maximum;
            MainPB.Maximum = SetupOptions.installCad ? MainPB.Maximum + 1 : MainPB.Maximum;
            MainPB.Maximum = SetupOptions.installLiveupdate ? MainPB.Maximum + 1 : MainPB.Maximum;
            MainPB.Maximum = SetupOptions.installRevit ? MainPB.Maximum + 1 : MainPB.Maximum;
            // Repaints the bar with its new range before the first blocking install call starts.
            Application.DoEvents();

            // Holds the result of the part that ran last. Each block assigns it before reading it,
            // so no code from one part leaks into the next part's checks.
            ReturnCode returnCode;

            #region installa componenti
            // Parts run in this order: InstallaServer, InstallaClient, InstallaCad, InstallaRevit,
            // InstallaLiveUpdate. The Maximum above is built in another order, but a sum does not
            // depend on order.
            if (SetupOptions.installBackoffice == true)
            {
                // This caption also becomes the title of the error message box if the part fails,
                // so the user sees which part the ReturnCode name belongs to.
                MainLB.Text = Resources.InstallingServer;
                Application.DoEvents();
                returnCode = InstallaServer();
                // A failed part is shown to the user and gets no uninstall entry. It still takes
                // its progress step, and the parts after it still run.
                Log.Write($"InstallaServer ReturnCode: {returnCode}", LogFileLevel.VeryHigh, "InstallationProgress", "IniziaInstallazione");

                // Create the will be uninstaller entry for BackOfffice installation
                if (returnCode != ReturnCode.Ok)
                    MessageBox.Show(returnCode.ToString(), MainLB.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerBackoffice),"iQuote Management Server","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallBackoffice"));

                // ProgressBar.Increment adds to Value and stops at Maximum instead of throwing, so
                // an extra step could never overflow the bar.
                MainPB.Increment(1);
                Application.DoEvents();
            }

            if (SetupOptions.installWin == true)
            {

                // Same shape as the server block: set the caption, run the part, log the code,
                // then either show the error or register the uninstall entry, then step the bar.
                MainLB.Text = Resources.InstallingClient;
                Application.DoEvents();
                returnCode = InstallaClient();
                Log.Write($"InstallaClient ReturnCode: {returnCode}", LogFileLevel.VeryHigh, "InstallationProgress", "IniziaInstallazione");

                // Create the will be uninstaller entry for iQuoteWin installation
                if (returnCode != ReturnCode.Ok)
                    MessageBox.Show(returnCode.ToString(), MainLB.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerClient),"iQuoteWin","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallWin"));

                MainPB.Increment(1);
                Application.DoEvents();
            }

            // One InstallaCad call covers every entry in SetupOptions.CadApplications. After it,
            // each distinct versione gets its own uninstall entry, but the bar still moves only
            // one step.
            if (SetupOptions.installCad == true)
            {
                MainLB.Text = Resources.InstallingCad;
                Application.DoEvents();
                returnCode = InstallaCad();
                Log.Write($"InstallaCad ReturnCode: {returnCode}", LogFileLevel.VeryHigh, "InstallationProgress", "IniziaInstallazione");

                // Records which versions already have an entry, so several CadApp items that share
                // a versione register a single entry. Example: items R2025, R2025 and OEM2025IT
                // register two entries, not three.
                List<VersioneCad> versioniInstallate = new List<VersioneCad>();
                if (returnCode != ReturnCode.Ok)
                    MessageBox.Show(returnCode.ToString(), MainLB.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                foreach (CadApp cad in SetupOptions.CadApplications)
                {
                    // returnCode is tested for each item, so after a failure the loop still walks
                    // the list but registers nothing.
                    if (returnCode == ReturnCode.Ok && versioniInstallate.Contains(cad.versione) == false)
                    {
                        // Each case pairs a Program GUID constant with a display name and an
                        // Uninstall.exe switch. A versione that matches no case registers no
                        // entry, but the code below still adds it to versioniInstallate.
                        switch (cad.versione)
                        {
                            case VersioneCad.R2024:
                                // Path.Combine takes the switch as part of the last segment, so
                                // the stored command is the root folder, then iQuote, then
                                // "Uninstall.exe /UninstallCad2024" with its space. Guid.Parse
                                // throws FormatException if the Program constant is not valid GUID
                                // text, and nothing in this method catches it.
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCad2024),"iQuote Cad 2024","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCad2024"));
                                break;

                            case VersioneCad.R2025:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCad2025),"iQuote Cad 2025","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCad2025"));
                                break;

                            case VersioneCad.R2026:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCad2026),"iQuote Cad 2026","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCad2026"));
                                break;

                            case VersioneCad.R2027:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCad2027),"iQuote Cad 2027","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCad2027"));
                                break;

                            case VersioneCad.OEM2024EN:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMEN2024),"iQuote Cad OEM 2024 English","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2024EN"));
                                break;

                            case VersioneCad.OEM2024IT:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMIT2024),"iQuote Cad OEM 2024 Italiano","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2024IT"));
                                break;

                            case VersioneCad.OEM2024DE:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMDE2024),"iQuote Cad OEM 2024 Deutsch","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2024DE"));
                                break;

                            case VersioneCad.OEM2024FR:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMFR2024),"iQuote Cad OEM 2024 Français","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2024FR"));
                                break;

                            case VersioneCad.OEM2024ES:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMES2024),"iQuote Cad OEM 2024 Español","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2024ES"));
                                break;

                            case VersioneCad.OEM2025EN:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMEN2025),"iQuote Cad OEM 2025 English","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2025EN"));
                                break;

                            case VersioneCad.OEM2025IT:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMIT2025),"iQuote Cad OEM 2025 Italiano","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2025IT"));
                                break;

                            case VersioneCad.OEM2025DE:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMDE2025),"iQuote Cad OEM 2025 Deutsch","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2025DE"));
                                break;

                            case VersioneCad.OEM2025FR:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMFR2025),"iQuote Cad OEM 2025 Français","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2025FR"));
                                break;

                            case VersioneCad.OEM2025ES:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMES2025),"iQuote Cad OEM 2025 Español","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2025ES"));
                                break;

                            case VersioneCad.OEM2026EN:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMEN2026),"iQuote Cad OEM 2026 English","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2026EN"));
                                break;

                            case VersioneCad.OEM2026IT:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMIT2026),"iQuote Cad OEM 2026 Italiano","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2026IT"));
                                break;

                            case VersioneCad.OEM2026DE:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMDE2026),"iQuote Cad OEM 2026 Deutsch","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2026DE"));
                                break;

                            case VersioneCad.OEM2026FR:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMFR2026),"iQuote Cad OEM 2026 Français","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2026FR"));
                                break;

                            case VersioneCad.OEM2026ES:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMES2026),"iQuote Cad OEM 2026 Español","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2026ES"));
                                break;

                            case VersioneCad.OEM2027EN:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMEN2027),"iQuote Cad OEM 2027 English","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2027EN"));
                                break;

                            case VersioneCad.OEM2027IT:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMIT2027),"iQuote Cad OEM 2027 Italiano","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2027IT"));
                                break;

                            case VersioneCad.OEM2027DE:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMDE2027),"iQuote Cad OEM 2027 Deutsch","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2027DE"));
                                break;

                            case VersioneCad.OEM2027FR:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMFR2027),"iQuote Cad OEM 2027 Français","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2027FR"));
                                break;

                            case VersioneCad.OEM2027ES:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerCadOEMES2027),"iQuote Cad OEM 2027 Español","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallCadOEM2027ES"));
                                break;
                        }

                        // Added after the switch, so a repeated versione fails the Contains check
                        // on later items.
                        versioniInstallate.Add(cad.versione);
                    }
                }
                // Taken once for the whole part, however many versions were registered and even if
                // InstallaCad failed.
                MainPB.Increment(1);
                Application.DoEvents();
            }

            // Mirrors the Cad block, using SetupOptions.RevitApplications, VersioneRevit and the
            // Revit uninstaller constants.
            if (SetupOptions.installRevit == true)
            {
                MainLB.Text = Resources.InstallingRevit;
                Application.DoEvents();
                returnCode = InstallaRevit();
                Log.Write($"InstallaRevit ReturnCode: {returnCode}", LogFileLevel.VeryHigh, "InstallationProgress", "IniziaInstallazione");

                // Declared in this block's own scope, so it starts empty and is separate from the
                // Cad list of the same name.
                List<VersioneRevit> versioniInstallate = new List<VersioneRevit>();
                if (returnCode != ReturnCode.Ok)
                    MessageBox.Show(returnCode.ToString(), MainLB.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                foreach (RevitApp revit in SetupOptions.RevitApplications)
                {
                    // As in the Cad loop, a failed install leaves this condition false for every
                    // item, so no Revit entries are created.
                    if (returnCode == ReturnCode.Ok && versioniInstallate.Contains(revit.versione) == false)
                    {
                        switch (revit.versione)
                        {
                            case VersioneRevit.R2021:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerRevit2021),"iQuote Revit 2021","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallRevit2021"));
                                break;

                            case VersioneRevit.R2022:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerRevit2022),"iQuote Revit 2022","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallRevit2022"));
                                break;

                            case VersioneRevit.R2023:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerRevit2023),"iQuote Revit 2023","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallRevit2023"));
                                break;

                            case VersioneRevit.R2024:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerRevit2024),"iQuote Revit 2024","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallRevit2024"));
                                break;

                            case VersioneRevit.R2025:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerRevit2025),"iQuote Revit 2025","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallRevit2025"));
                                break;

                            case VersioneRevit.R2026:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerRevit2026),"iQuote Revit 2026","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallRevit2026"));
                                break;

                            case VersioneRevit.R2027:
                                Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerRevit2027),"iQuote Revit 2027","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallRevit2027"));
                                break;
                        }

                        versioniInstallate.Add(revit.versione);
                    }
                }
                // One step for the whole part, counted once in Maximum through installRevit.
                MainPB.Increment(1);
                Application.DoEvents();
            }

            // The live update part runs last among the parts, even though its flag is counted
            // before installRevit when Maximum is built.
            if (SetupOptions.installLiveupdate == true)
            {
                MainLB.Text = Resources.InstallingLiveUpdate;
                Application.DoEvents();
                returnCode = InstallaLiveUpdate();
                Log.Write($"InstallaLiveUpdate ReturnCode: {returnCode}", LogFileLevel.VeryHigh, "InstallationProgress", "IniziaInstallazione");

                // Create the will be uninstaller entry for LiveUpdate installation
                if (returnCode != ReturnCode.Ok)
                    MessageBox.Show(returnCode.ToString(), MainLB.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    Utilities.CreateUninstaller(Guid.Parse(Program.UninstallerLiveUpdate),"iQuote Live Update","","",Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe /UninstallLiveUpdate"));

                // Last part step. Only the two fixed steps remain after it.
                MainPB.Increment(1);
                Application.DoEvents();
            }
            #endregion

            // From here on the code runs whatever was selected and whether or not any part failed.
            MainLB.Text = Resources.InstallingUninstaller;
            Application.DoEvents();
            // Overwrites any existing Uninstall.exe with the running setup executable, because the
            // overwrite flag is true. This is the file the registered uninstall commands name.
            // File.Copy throws if the iQuote folder under PercorsoProgrammaRoot does not exist or
            // the target is locked.
            File.Copy(Application.ExecutablePath, Path.Combine(SetupOptions.PercorsoProgrammaRoot, "iQuote", "Uninstall.exe"), true);

            Log.Write("Ending IniziaInstallazione", LogFileLevel.Normal, "InstallationProgress", "IniziaInstallazione");

            //Set the rights to the default folders
            UsersAndRights.SetFolderRights(SetupOptions.PercorsoProgrammaRoot,true);
            // Both roots get the same call with true, while InstallaServer calls it with false on
            // LibraryPathServer.
            UsersAndRights.SetFolderRights(SetupOptions.LibraryPathRoot,true);

            // First of the two fixed steps that the base value 2 in Maximum provides for.
            MainPB.Increment(1);
            MainLB.Text = Resources.ClearTempFolder;
            Application.DoEvents();

            // Runs only after every selected part has returned and the uninstaller copy has
            // finished.
            SetupWindow.DeleteTemporaryFolder();

            // Second fixed step. If no exception escaped, Value now equals Maximum.
            MainPB.Increment(1);
            Application.DoEvents();
        }

        /// <summary>
        /// Runs the server steps as a strict chain and stops at the first one that returns false.
        /// It returns the ReturnCode tied to that step and leaves InstallationPB at its current
        /// value. No later step runs, including the OpenUrl assignment.
        /// </summary>
        private ReturnCode InstallaServer()
        {
            Log.Write("Starting InstallaServer", LogFileLevel.Normal, "InstallationProgress", "InstallaServer");
            // Read once and passed to both InstallWebDeploy and InstallSQLInstance.
            bool x64 = Environment.Is64BitOperatingSystem;

            InstallationPB.Value = 0;

            // Each of the ten "+= 9" lines adds 9, giving 9, 18, 27 and so on up to 90, and
            // success then sets 100. The bar keeps the default Maximum of 100, and Value never
            // goes past it; assigning a Value above Maximum would throw
            // ArgumentOutOfRangeException.
            InstallationPB.Value += 9;
            OperationLB.Text = Resources.InstallingIIS;
            Application.DoEvents();

            // The IIS step comes first, so a false here returns before any other server component
            // is touched.
            if (IISController.InstallIIS() == false)
            {
                Log.Write("Ending InstallaServer", LogFileLevel.VeryHigh, "InstallationProgress", "InstallaServer");
                return ReturnCode.IISInstallationError;
            }

            InstallationPB.Value += 9;
            OperationLB.Text = Resources.InstallingWebDeploy;
            Application.DoEvents();

            if (WebDeployController.InstallWebDeploy(x64) == false)
            {
                Log.Write("Ending InstallaServer", LogFileLevel.VeryHigh, "InstallationProgress", "InstallaServer");
                return ReturnCode.WebDeployInstallationError;
            }

            InstallationPB.Value += 9;
            OperationLB.Text = Resources.InstallingMSSQL;
            Application.DoEvents();

            if (SQLInstaller.InstallSQLInstance(x64) == false)
            {
                Log.Write("Ending InstallaServer", LogFileLevel.Normal, "InstallationProgress", "InstallaServer");
                return ReturnCode.SqlInstallError;
            }

            InstallationPB.Value += 9;
            OperationLB.Text = Resources.CreatingDBInstance;
            Application.DoEvents();

            // Reached only after InstallSQLInstance returned true. Program.DataBackupFile is the
            // file handed to InstallDB.
            if (SQLInstaller.InstallDB(Program.DataBackupFile) == false)
            {
                Log.Write("Ending InstallaServer", LogFileLevel.Normal, "InstallationProgress", "InstallaServer");
                return ReturnCode.DbInstallError;
            }

            InstallationPB.Value += 9;
            OperationLB.Text = Resources.FTPFoldersInitialization;
            Application.DoEvents();

            // The same InizializzaCartelle call with false runs in InstallaClient.
            if (FoldersCreator.InizializzaCartelle(true) == false)
            {
                Log.Write("Ending InstallaServer", LogFileLevel.Normal, "InstallationProgress", "InstallaServer");
                return ReturnCode.FolderCreationError;
            }

            InstallationPB.Value += 9;
            OperationLB.Text = Resources.ServiceInstallation;
            Application.DoEvents();

            if (BackOfficeInstaller.ServiceInstall() == false)
            {
                Log.Write("Ending InstallaServer", LogFileLevel.Normal, "InstallationProgress", "InstallaServer");
                return ReturnCode.ServiceInstallError;
            }

            InstallationPB.Value += 9;
            OperationLB.Text = Resources.iQuoteBackOfficeInstallation;
            Application.DoEvents();

            if (BackOfficeInstaller.BackOfficeInstall() == false)
            {
                Log.Write("Ending InstallaServer", LogFileLevel.Normal, "InstallationProgress", "InstallaServer");
                return ReturnCode.BackofficeInstallError;
            }

            // Value goes from 63 to 72 here and then to 81 on the next line, with no operation
            // between the two steps.
            InstallationPB.Value += 9;

            InstallationPB.Value += 9;
            // Called without checking a result, so this step cannot end the server install with an
            // error code.
            UsersAndRights.SetFolderRights(SetupOptions.LibraryPathServer,false);

            InstallationPB.Value += 9;

            //Salvataggio delle preferenze dell'utente
            OperationLB.Text = Resources.SavingUserPreferences;
            Application.DoEvents();


            // This is the last step that can fail. Its failure returns SavePreferencesError with
            // the bar at 90.
            if (SQLInstaller.SalvaPreferenzeUtente() == false)
            {
                Log.Write("Ending InstallaServer", LogFileLevel.Normal, "InstallationProgress", "InstallaServer");
                return ReturnCode.SavePreferencesError;
            }

            // SetupOptions is shared static state, and OpenUrl is set only when every server step
            // has succeeded.
            SetupOptions.OpenUrl = "http://localhost/iQuote";

            // Jumps from 90 to the full bar once every step is done.
            InstallationPB.Value = 100;
            Application.DoEvents();

            return ReturnCode.Ok;
        }

        /// <summary>
        /// Three steps, each gated on the one before: copy the files, run
        /// SalvaPreferenzeLocali(false), run InizializzaCartelle(false). On success the bar goes 0,
        /// 33, 66 and then 100. On failure it stays at the last value reached, and the matching
        /// ReturnCode is returned.
        /// </summary>
        private ReturnCode InstallaClient()
        {
            Log.Write("Starting InstallaClient", LogFileLevel.High, "InstallationProgress", "InstallaClient");
            InstallationPB.Value = 0;

            //Copia i file dell'iQuoteWin
            OperationLB.Text = Resources.CopyClientFiles;
            Application.DoEvents();

            if (IQuoteWinInstaller.InstallaIQuoteWin() == false)
            {
                Log.Write("Ending InstallaClient", LogFileLevel.High, "InstallationProgress", "InstallaClient");
                return ReturnCode.iQuoteWinInstallError;
            }

            InstallationPB.Value += 33;

            //Salvataggio delle preferenze dell'utente
            OperationLB.Text = Resources.SavingUserPreferences;
            Application.DoEvents();

            // false selects the non-Cad branch of SalvaPreferenzeLocali; InstallaCad and
            // InstallaRevit pass true.
            if (SalvaPreferenzeLocali(false) == false)
            {
                Log.Write("Ending InstallaClient", LogFileLevel.High, "InstallationProgress", "InstallaClient");
                return ReturnCode.SavePreferencesError;
            }

            InstallationPB.Value += 33;

            OperationLB.Text = Resources.FolderInitialization;
            Application.DoEvents();

            if (FoldersCreator.InizializzaCartelle(false) == false)
            {
                Log.Write("Ending InstallaClient", LogFileLevel.High, "InstallationProgress", "InstallaClient");
                return ReturnCode.FolderCreationError;
            }

            // Set directly instead of adding 34, so the bar ends full whatever the earlier steps
            // added.
            InstallationPB.Value = 100;
            Application.DoEvents();
            Log.Write("Ending InstallaClient", LogFileLevel.High, "InstallationProgress", "InstallaClient");

            return ReturnCode.Ok;
        }

        /// <summary>
        /// Only the copy step can make this method fail. RunIQuoteLiveUpdate is called without a
        /// check, so the method returns Ok once the copy succeeds. The bar goes 0, 75, 100.
        /// </summary>
        private ReturnCode InstallaLiveUpdate()
        {
            Log.Write("Starting InstallaLiveUpdate", LogFileLevel.High, "InstallationProgress", "InstallaLiveUpdate");
            InstallationPB.Value = 0;

            OperationLB.Text = Resources.CopyLiveUpdateFiles;
            Application.DoEvents();
            if (IQuoteLiveUpdateInstaller.InstallaIQuoteLiveUpdate() == false)
            {
                Log.Write("Ending InstallaLiveUpdate", LogFileLevel.High, "InstallationProgress", "InstallaLiveUpdate");
                return ReturnCode.iQuoteLiveUpdateInstallError;
            }

            InstallationPB.Value = 75;

            OperationLB.Text = Resources.StartLiveUpdate;
            Application.DoEvents();
            // Runs after the copy returned true, so the files it starts already exist.
            IQuoteLiveUpdateInstaller.RunIQuoteLiveUpdate();

            InstallationPB.Value = 100;
            Application.DoEvents();
            Log.Write("Ending InstallaLiveUpdate", LogFileLevel.High, "InstallationProgress", "InstallaLiveUpdate");

            return ReturnCode.Ok;
        }

        /// <summary>
        /// Does not reset InstallationPB itself. The bar, the label and the value 80 are handed to
        /// InstallaIQuoteCad. This method sets 100 only after that call and the preferences step
        /// have both succeeded.
        /// </summary>
        private ReturnCode InstallaCad()
        {
            Log.Write("Starting InstallaCad", LogFileLevel.High, "InstallationProgress", "InstallaCad");

            if (IQuoteCadInstaller.InstallaIQuoteCad(InstallationPB, OperationLB, 80) == false)
            {
                Log.Write("Ending InstallaCad", LogFileLevel.High, "InstallationProgress", "InstallaCad");
                return ReturnCode.iQuoteCadInstallError;
            }

            // Replaces whatever label text InstallaIQuoteCad left before the preferences step
            // starts.
            OperationLB.Text = Resources.SavingUserPreferences;
            Application.DoEvents();

            // true selects the Cad variant of SalvaPreferenzeLocali, the same one InstallaRevit
            // uses.
            if (SalvaPreferenzeLocali(true) == false)
            {
                Log.Write("Ending InstallaCad", LogFileLevel.High, "InstallationProgress", "InstallaCad");
                return ReturnCode.SavePreferencesError;
            }

            // Reached only on success; a failed step leaves the bar where the last call put it.
            InstallationPB.Value = 100;
            Application.DoEvents();
            Log.Write("Ending InstallaCad", LogFileLevel.High, "InstallationProgress", "InstallaCad");

            return ReturnCode.Ok;
        }

        /// <summary>
        /// Same structure as InstallaCad, but it calls IQuoteRevitInstaller.InstallaIQuoteRevit and
        /// returns iQuoteRevitInstallError when that call fails.
        /// </summary>
        private ReturnCode InstallaRevit()
        {
            Log.Write("Starting InstallaRevit", LogFileLevel.High, "InstallationProgress", "InstallaRevit");

            if (IQuoteRevitInstaller.InstallaIQuoteRevit(InstallationPB, OperationLB, 80) == false)
            {
                Log.Write("Ending InstallaRevit", LogFileLevel.High, "InstallationProgress", "InstallaRevit");
                return ReturnCode.iQuoteRevitInstallError;
            }

            OperationLB.Text = Resources.SavingUserPreferences;
            Application.DoEvents();

            // Passes true as InstallaCad does, so both parts go through the same preferences
            // branch.
            if (SalvaPreferenzeLocali(true) == false)
            {
                Log.Write("Ending InstallaRevit", LogFileLevel.High, "InstallationProgress", "InstallaRevit");
                return ReturnCode.SavePreferencesError;
            }

            InstallationPB.Value = 100;
            Application.DoEvents();
            Log.Write("Ending InstallaRevit", LogFileLevel.High, "InstallationProgress", "InstallaRevit");

            return ReturnCode.Ok;
        }

        /// <summary>
        /// Returns true only if constructing Preferenze.Preferenze and calling
        /// LoadPreferenzeLocali(isCad) both finish without throwing. Callers turn false into
        /// ReturnCode.SavePreferencesError.
        /// </summary>
        private bool SalvaPreferenzeLocali(bool isCad)
        {
            Log.Write("Starting SalvaPreferenzeLocali", LogFileLevel.High, "InstallationProgress", "SalvaPreferenzeLocali");

            // The catch covers the constructor as well as the load call, so a failure in either
            // one ends up as false.
            try
            {
                Preferenze.Preferenze pr = new Preferenze.Preferenze();
                pr.LoadPreferenzeLocali(isCad);
            }
            catch (Exception e)
            {
                // Only the exception message is logged, not its stack trace, and the exception is
                // not rethrown.
                Log.Write("Exception in SalvaPreferenzeLocali: " + e.Message, LogFileLevel.VeryHigh, "InstallationProgress", "SalvaPreferenzeLocali");
                return false;
            }

            Log.Write("Ending SalvaPreferenzeLocali", LogFileLevel.High, "InstallationProgress", "SalvaPreferenzeLocali");

            return true;
        }
    }
}
