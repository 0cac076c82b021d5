/*
 * Checks that the machine can host an installation, picks a temporary folder with enough free
 * space, copies the saved settings into static fields, and then either runs uninstall switches
 * from the command line or opens the setup window. Main fills these static fields before any
 * installer or window code runs, so that code sees the TempFolder, settings and proxy chosen here.
 * Installed-state detection writes to SetupOptions before the argument check, so both paths start
 * from the same detection results. When any argument is present, each recognised /Uninstall switch
 * calls its uninstaller in a fixed order and no window opens. With no arguments, reboot and
 * operating-system checks run first, and a failure ends Main before SetupWindow is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iQuoteSetup.Enums;
using Newtonsoft.Json;
using iQuoteSetup.Models;

namespace iQuoteSetup
{
    /// <summary>
    /// The class must be static because GetDriveInfo below is an extension method, and C# allows
    /// those only in a non-generic static class. Its static fields act as process-wide state that
    /// Main sets once at startup.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// TempFolder is always a "Dranedex" subfolder. It sits under the system temp path or under
        /// a folder picked by the user when space runs short.
        /// </summary>
        public static string TempFolder;
        /// <summary>
        /// Copied from the application settings in Main. Until Main reaches that step it holds the
        /// default false.
        /// </summary>
        public static bool HideInstallerWindow;
        /// <summary>
        /// Read raw from settings. On the interactive path a null or empty value is replaced with a
        /// fixed default name. The command-line uninstall path keeps whatever the setting held,
        /// including empty.
        /// </summary>
        public static string DataBackupFile;
        /// <summary>
        /// Loaded from settings in Main and false before then. It is only read here, never acted on
        /// in this class.
        /// </summary>
        public static bool SkipIISInstallation;
        public static bool SkipSQLInstallation;


        /// <summary>
        /// Copied unchanged from settings. This class does no trimming or validation of it.
        /// </summary>
        public static string RemoteDataPath;
        /// <summary>
        /// Unlike the other paths, this one passes through Path.GetFullPath, so a relative setting
        /// is resolved against the process's current directory. For example, "data" becomes the
        /// current directory plus "\data". A null or empty setting makes GetFullPath throw before
        /// the proxy settings are read.
        /// </summary>
        public static string localIqzPath;
        /// <summary>
        /// The field shares its name with its type, so inside this class "ServerProxy" in an
        /// expression refers to the field. Main builds it once from the proxy settings.
        /// </summary>
        public static ServerProxy ServerProxy;
        public static bool UseFtpPassiveMode;
        /// <summary>
        /// Loaded from settings with no fallback. An empty setting stays empty.
        /// </summary>
        public static string DefaultLanguageInstalled;
        /// <summary>
        /// Each entry is a tuple of file name, size, timestamp and path. Nothing in Main assigns
        /// this list, so it stays null until other code fills it.
        /// </summary>
        public static List<(string file, long size, DateTime time, string path)> ListaIqzOnServer;
        /// <summary>
        /// Same tuple shape as ListaIqzOnServer, and likewise never assigned in Main.
        /// </summary>
        public static List<(string file, long size, DateTime time, string path)> ListaIqzOnLocal;
         
        /// <summary>
        /// The GUIDs are kept as strings. The Cad and Revit ones are turned into Guid values by
        /// Guid.Parse only at the moment a matching command-line switch is handled.
        /// </summary>
        public const string UninstallerBackoffice = "c00d67e1-2b13-4581-a90d-136715ef236a";
        public const string UninstallerClient = "9da6b5bf-0bb5-4238-95d5-456741113fdc";

        /// <summary>
        /// Each UninstallerCadNNNN constant is paired in Main with the VersioneCad.RNNNN value of
        /// the same year. Renaming or reordering these constants has to keep that pairing in the
        /// matching if-block.
        /// </summary>
        public const string UninstallerCad2015 = "fcb681a7-254b-42e8-8073-9a889022b9a1";
        public const string UninstallerCad2016 = "b85ff559-11ee-e611-9c51-e09467111aab";
        public const string UninstallerCad2017 = "ba5ff559-11ee-e611-9c51-e09467111aab";
        public const string UninstallerCad2018 = "388a0886-733d-4721-9b5b-796f3208624c";
        public const string UninstallerCad2019 = "f2e00bc2-e3a5-4242-9755-564e75b56afe";
        public const string UninstallerCad2020 = "5b4d5d0d-d350-4b1d-826f-c683904bcb6a";
        public const string UninstallerCad2021 = "f5cb5891-6494-4923-88ab-3fd54ee5d36a";
        public const string UninstallerCad2022 = "fd00297e-628d-4ed7-954a-c4844ed575bb";
        public const string UninstallerCad2023 = "79ff80be-b779-4bdd-af0a-90d0bf1ff131";
        public const string UninstallerCad2024 = "7730d739-11cf-4c6b-830f-dc52ddb4ba0c";
        public const string UninstallerCad2025 = "8cd6fc61-e4ce-4f9b-9ec9-da8e742a9398";
        public const string UninstallerCad2026 = "0b0a7657-5419-40ec-beb1-4557e2487667";
        public const string UninstallerCad2027 = "08b3a8f3-74e1-4ae6-bdab-7de13d40a90d";

        /// <summary>
        /// The Revit constants pair with VersioneRevit.RNNNN values in the same way as the Cad
        /// series.
        /// </summary>
        public const string UninstallerRevit2020 = "421ea3fe-6b28-4a73-be35-3868d101c826";
        public const string UninstallerRevit2021 = "a4d45eb9-995d-436c-914f-16cf9b137ffb";
        public const string UninstallerRevit2022 = "f2ef5e08-87c2-42b6-a6e9-a66e9f2ca456";
        public const string UninstallerRevit2023 = "ef7ecff5-1c40-42fb-a2fe-a5c6dd786808";
        public const string UninstallerRevit2024 = "afd70192-2aff-4a11-9a8a-1477044893b9";
        public const string UninstallerRevit2025 = "d33a1720-6ce4-4e68-944b-af0a0d626c04";
        public const string UninstallerRevit2026 = "497ceba0-fdd5-4528-b190-433dae39a217";
        public const string UninstallerRevit2027 = "1b375110-706a-4261-b923-4e5839b75930";

        //Per il 2017 è il primo Autocad che ha le lingue sepparate, non si possono fare i MULTILANGUAGE
        public const string UninstallerCadOEMEN2017 = "b95ff559-11ee-e611-9c51-e09467111aab";
        /// <summary>
        /// Each OEM language has its own constant and its own switch, and only EN and IT exist for
        /// this series. The switch puts the language after the year (/UninstallCadOEM2017IT), while
        /// the constant puts it before (UninstallerCadOEMIT2017).
        /// </summary>
        public const string UninstallerCadOEMIT2017 = "bb5ff559-11ee-e611-9c51-e09467111aab";

        //Per il 2019 i GUID sono stati tutti modificati
        public const string UninstallerCadOEMEN2019 = "02604432-3a55-4ded-97d1-dda2eacc9555";
        /// <summary>
        /// The 2020 OEM constants below reuse these two strings.
        /// </summary>
        public const string UninstallerCadOEMIT2019 = "ce4e17a8-a5a4-417c-873c-cdb61961e8ce";

        //Per il 2020 i GUID sono gli stessi del 2019
        public const string UninstallerCadOEMEN2020 = "02604432-3a55-4ded-97d1-dda2eacc9555";
        public const string UninstallerCadOEMIT2020 = "ce4e17a8-a5a4-417c-873c-cdb61961e8ce";
        /// <summary>
        /// Holds the same string as UninstallerCadOEMEN2020, as does the ES constant. The EN, DE
        /// and ES switches therefore pass equal GUIDs and differ only in the VersioneCad value. FR
        /// shares the IT string in the same way.
        /// </summary>
        public const string UninstallerCadOEMDE2020 = "02604432-3a55-4ded-97d1-dda2eacc9555";
        public const string UninstallerCadOEMFR2020 = "ce4e17a8-a5a4-417c-873c-cdb61961e8ce";
        public const string UninstallerCadOEMES2020 = "02604432-3a55-4ded-97d1-dda2eacc9555";

        /// <summary>
        /// From this series through 2027, each of the five languages has its own distinct GUID, and
        /// each has a matching /UninstallCadOEMNNNNxx switch in Main.
        /// </summary>
        public const string UninstallerCadOEMEN2021 = "e508244d-9570-4d2a-953a-c8c2ca08af0e";
        public const string UninstallerCadOEMIT2021 = "657288e7-3949-48c8-9589-6d64b8b60235";
        public const string UninstallerCadOEMDE2021 = "0a9f8315-2889-43e1-a186-200531890afe";
        public const string UninstallerCadOEMFR2021 = "00e6d490-ada0-4f48-b8e5-7b916b8a02b0";
        public const string UninstallerCadOEMES2021 = "4945e388-1239-4e14-8d52-8eb2b47bf2d5";

        public const string UninstallerCadOEMEN2022 = "8072b22c-4c14-4fbb-b706-b4f5d63dee1e";
        public const string UninstallerCadOEMIT2022 = "4fb186c0-d0c5-4079-ba6b-c8584594b226";
        public const string UninstallerCadOEMDE2022 = "bdfbd6bd-3870-483a-b287-f534c2904d2d";
        public const string UninstallerCadOEMFR2022 = "40154856-29a0-40cd-a15a-6406ccb4b66f";
        public const string UninstallerCadOEMES2022 = "e7fc17b1-da3a-44ba-8845-d88da60bdb3d";

        public const string UninstallerCadOEMEN2023 = "86124b76-c5ee-4a78-9095-34eeb5db23a3";
        public const string UninstallerCadOEMIT2023 = "1350f80a-689b-4242-ad65-2b3cdf81ddd3";
        public const string UninstallerCadOEMDE2023 = "c63eef91-4e18-44f2-9d35-84c6f8c62e35";
        public const string UninstallerCadOEMFR2023 = "ef0b44e6-ddcb-4ca9-848b-7cd8e1a13ccb";
        public const string UninstallerCadOEMES2023 = "cc6258f3-9c42-4c6d-8485-929621290fae";
        
        public const string UninstallerCadOEMEN2024 = "a6fed246-0df8-4c1d-829b-064db137f4fd";
        public const string UninstallerCadOEMIT2024 = "8bf51611-5d58-4386-bb71-485869a18897";
        public const string UninstallerCadOEMDE2024 = "287f3ad5-bca2-46eb-b3bf-eda15ac8cae4";
        public const string UninstallerCadOEMFR2024 = "377c6f51-8705-4267-b577-7437ec887a45";
        public const string UninstallerCadOEMES2024 = "c14cba32-df4e-4f63-b0d9-33f100a6f57e";

        public const string UninstallerCadOEMEN2025 = "b5ec2e6c-ac01-4661-9471-4dcaa7bf9db6";
        public const string UninstallerCadOEMIT2025 = "b5f43028-0262-4ae8-aa20-1f4317201482";
        public const string UninstallerCadOEMDE2025 = "2f53b08f-8dcd-435e-b649-5d13f603b9c4";
        public const string UninstallerCadOEMFR2025 = "031de7ff-98a2-44c3-92c4-6da4b1b3e868";
        public const string UninstallerCadOEMES2025 = "52c9d80c-2a1c-42ee-bc2b-242f37a3e1f8";

        public const string UninstallerCadOEMEN2026 = "471075ff-4a5a-401c-b868-eff6a60bcbcb";
        public const string UninstallerCadOEMIT2026 = "8c09551f-fb36-4442-a1e7-fa9a94901901";
        public const string UninstallerCadOEMDE2026 = "5751d119-1378-44f3-bcc6-0120fed56aba";
        public const string UninstallerCadOEMFR2026 = "727059b2-0c39-4bf9-bea2-78fd019d4c02";
        public const string UninstallerCadOEMES2026 = "2d49a202-67a9-4782-9762-47fd8a3e3ca6";

        /// <summary>
        /// No loop or table maps switch names to constants. Adding another year means adding a
        /// constant set here and a separate if-block per switch in Main.
        /// </summary>
        public const string UninstallerCadOEMEN2027 = "a65a57b5-a9b3-42e4-8a29-70a19eca5d74";
        public const string UninstallerCadOEMIT2027 = "80480d2a-8fe3-4541-b26c-a540e87252db";
        public const string UninstallerCadOEMDE2027 = "159074ee-50b1-478a-bee6-40a3213a8bcb";
        public const string UninstallerCadOEMFR2027 = "d5392534-4a21-4b85-96bb-9af35a415bec";
        public const string UninstallerCadOEMES2027 = "ccb1781f-d801-4570-bd4d-c83443991702";

        public const string UninstallerLiveUpdate = "3724ec50-c4ab-468e-aeb4-ee4f1836108d";

        //11 GB
        public static long RequiredFreeSpace = 11000000000;

        /// <summary>
        /// Takes the root of the file's folder, so a FileInfo for D:\a\b.txt yields drive D:\.
        /// FileInfo and DirectoryInfo only parse the path, so the file need not exist.
        /// </summary>
        public static DriveInfo GetDriveInfo(this FileInfo file) => new DriveInfo(file.Directory.Root.FullName);

        /// <summary>
        /// WinForms needs a single-threaded apartment. FolderBrowserDialog in particular throws
        /// ThreadStateException when shown from any other kind of thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Logged at High level. Its pair "Ending Main" is written only when Main runs to its
            // end, and every early return skips it.
            Log.Write("Starting Main", LogFileLevel.High, nameof(Program), nameof(Main));
            Log.Write("EnableVisualStyles", LogFileLevel.Normal, nameof(Program), nameof(Main));
            // This has to run before any control or message box is created, including the 64-bit
            // warning just below, or those use the unstyled look.
            Application.EnableVisualStyles();

            //Ci almeno x GB disponibili per il percorso scelto come temporaneo, altrimenti verrà chiesto di cambiare
            if (!Environment.Is64BitOperatingSystem)
            {
                // Environment.Is64BitOperatingSystem tests the operating system, not this process.
                // A 32-bit process running on 64-bit Windows therefore passes this check.
                MessageBox.Show($"The system is not 64 bit, iQuote cannot be installed");
                // Returning here leaves no temp folder, reads no settings and writes no ending log
                // entry.
                return;
            }

            Log.Write("Start iQuoteSetup", LogFileLevel.Normal, nameof(Program), nameof(Main));
            // The first candidate is the user's temp folder plus "Dranedex". The free-space check
            // below starts from this value.
            TempFolder = Path.Combine(Path.GetTempPath(), "Dranedex");
            DirectoryInfo di = new DirectoryInfo(TempFolder);
            // DirectoryInfo and its Root come from the path string alone. The folder is not
            // created until the space check has passed.
            DriveInfo diskInfo = new DriveInfo(di.Root.FullName);

            // AvailableFreeSpace respects per-user disk quotas, unlike TotalFreeSpace. It is
            // compared with RequiredFreeSpace in bytes: 11,000,000,000 bytes is about 10.24 GiB,
            // so a drive showing 10.5 GiB free in Explorer still fails.
            long availableFreeSpace = diskInfo.AvailableFreeSpace;

            // The check repeats until the chosen drive reports at least RequiredFreeSpace bytes
            // free. Each pass replaces TempFolder, so its final value is always the last folder
            // the user picked plus a "Dranedex" subfolder. The free space is read from the root of
            // the drive, not from the folder, which need not exist yet. For example, picking
            // D:\Work gives D:\Work\Dranedex and checks the space on D:\.
            while (availableFreeSpace < RequiredFreeSpace)
            {
                // The warning repeats on every pass, so picking another drive that is too small
                // shows it again before the next picker.
                MessageBox.Show($"There is not enough free space on temporary folder, please select another path");
                Log.Write($"Not enough free space: {TempFolder}", LogFileLevel.Normal, nameof(Program), nameof(Main));
                var dlg = new FolderBrowserDialog
                {
                    Description = "Please select a new temporary path"
                };

                // Cancelling or closing the picker ends the whole program. At that point nothing
                // has been created, no settings have been read and nothing is logged.
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // Picking a drive root such as E:\ gives E:\Dranedex. Picking E:\Dranedex gives
                // E:\Dranedex\Dranedex, because the subfolder is always appended.
                TempFolder = Path.Combine(dlg.SelectedPath, "Dranedex");
                di = new DirectoryInfo(TempFolder);
                // DriveInfo accepts drive-letter paths. A network share path makes this
                // constructor throw ArgumentException, and nothing in Main catches it.
                diskInfo = new DriveInfo(di.Root.FullName);

                // Choosing a different folder on the same short drive reads the same figure again,
                // so the loop repeats.
                availableFreeSpace = diskInfo.AvailableFreeSpace;
            }

            Log.Write($"Creating TempFolder: {TempFolder}", LogFileLevel.Normal, nameof(Program), nameof(Main));
            // CreateDirectory also builds any missing parent folders and does nothing if the
            // folder already exists. This means a rerun reuses the same folder.
            Directory.CreateDirectory(TempFolder);

            // Each setting is copied into a static field once. Later changes to
            // Properties.Settings.Default are not reflected in these fields during this run.
            HideInstallerWindow = Properties.Settings.Default.HideInstallerWindow;
            Log.Write($"Reading HideInstallerWindow: {HideInstallerWindow}", LogFileLevel.Normal, nameof(Program), nameof(Main));

            // The default name is filled in later, and only on the interactive path.
            DataBackupFile = Properties.Settings.Default.DataBackupFile;
            Log.Write($"Reading DataBackupFile: {DataBackupFile}", LogFileLevel.Normal, nameof(Program), nameof(Main));

            SkipIISInstallation = Properties.Settings.Default.SkipIISInstallation;
            Log.Write($"Reading SkipIISInstallation: {SkipIISInstallation}", LogFileLevel.Normal, nameof(Program), nameof(Main));

            SkipSQLInstallation = Properties.Settings.Default.SkipSQLInstallation;
            Log.Write($"Reading SkipSQLInstallation: {SkipSQLInstallation}", LogFileLevel.Normal, nameof(Program), nameof(Main));

            UseFtpPassiveMode = Properties.Settings.Default.UseFtpPassiveMode;
            Log.Write($"Reading UseFtpPassiveMode: {UseFtpPassiveMode}", LogFileLevel.Normal, nameof(Program), nameof(Main));

            RemoteDataPath = Properties.Settings.Default.RemoteDataPath;
            Log.Write($"Reading RemoteDataPath: {RemoteDataPath}", LogFileLevel.Normal, nameof(Program), nameof(Main));

            // Resolved here, early in Main, so the result depends on the current directory at
            // startup.
            localIqzPath = Path.GetFullPath(Properties.Settings.Default.IqzPath);
            Log.Write($"Reading IqzPath: {localIqzPath}", LogFileLevel.Normal, nameof(Program), nameof(Main));
            DefaultLanguageInstalled = Properties.Settings.Default.DefaultLanguageInstalled;
            Log.Write($"Reading UseFtpPassiveMode: {UseFtpPassiveMode}", LogFileLevel.Normal, nameof(Program), nameof(Main));

            // Groups the proxy settings into one object that is shared through the static field.
            // The values, credentials included, are copied as stored in settings.
            ServerProxy = new ServerProxy()
            {
                UseProxy = Properties.Settings.Default.UseProxy,
                UseDefaultProxy = Properties.Settings.Default.UseDefaultProxy,
                ProxyServer = Properties.Settings.Default.ProxyServer,
                ProxyServerPort = Properties.Settings.Default.ProxyServerPort,
                RequiresAuthentication = Properties.Settings.Default.RequiresAuthentication,
                Username = Properties.Settings.Default.Username,
                Password = Properties.Settings.Default.Password,
            };
            // Only the UseProxy flag is logged. The server, port, user name and password are not
            // written to the log.
            Log.Write($"Reading ProxySettings: {ServerProxy.UseProxy}", LogFileLevel.Normal, nameof(Program), nameof(Main));

            Log.Write($"Set folder rights", LogFileLevel.Normal, nameof(Program), nameof(Main));
            // Runs on the folder just created above. A false result ends Main silently after
            // logging: no message is shown, and neither detection nor the setup window runs.
            if (!UsersAndRights.SetFolderRights(TempFolder, true))
            {
                Log.Write($"Set folder rights Error", LogFileLevel.Normal, nameof(Program), nameof(Main));
                return;
            }

            // Detection runs for all five components before the argument check. Both the uninstall
            // path and SetupWindow therefore see these SetupOptions values.
            SetupOptions.installedBackoffice = Installers.BackOfficeInstaller.CheckBackOfficeInstallazione();
            SetupOptions.installedCad = Installers.IQuoteCadInstaller.CheckCADInstallazione();
            SetupOptions.installedRevit = Installers.IQuoteRevitInstaller.CheckRevitInstallazione();
            SetupOptions.installedLiveupdate = Installers.IQuoteLiveUpdateInstaller.CheckLiveUpdateInstallazione();
            SetupOptions.installedWin = Installers.IQuoteWinInstaller.CheckClientInstallazione();

            // Any argument at all selects the uninstall path, which skips the reboot and
            // operating-system checks and never opens the window. An unknown switch such as "/foo"
            // therefore just ends the run. The order of calls is fixed by the code, not by the
            // argument order: "/UninstallRevit2021 /UninstallCad2020" still runs Cad2020 first.
            if (args != null && args.Count() > 0) //Se ci sono argomenti
            {
                // Each switch must match a whole argument, ignoring case, so
                // "/uninstallbackoffice" matches but "/UninstallBackoffice:x" does not. Giving the
                // same switch twice still runs its uninstall once, because Any only asks whether a
                // match exists.
                if (args.Where(a => a.Equals("/UninstallBackoffice", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    // Back office goes first, then the client, then Cad versions from oldest to
                    // newest.
                    Installers.BackOfficeInstaller.UninstallBackOffice();
                }

                if (args.Where(a => a.Equals("/UninstallWin", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteWinInstaller.UninstallClient();
                }
                //2015
                if (args.Where(a => a.Equals("/UninstallCad2015", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    // Every Cad block passes the enum value and the parsed constant of the same
                    // year. A new block must keep the two in step.
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.R2015, Guid.Parse(UninstallerCad2015));
                }
                //2016
                if (args.Where(a => a.Equals("/UninstallCad2016", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.R2016, Guid.Parse(UninstallerCad2016));
                }
                //2017
                if (args.Where(a => a.Equals("/UninstallCad2017", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.R2017, Guid.Parse(UninstallerCad2017));
                }
                //2018
                if (args.Where(a => a.Equals("/UninstallCad2018", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.R2018, Guid.Parse(UninstallerCad2018));
                }
                //2019
                if (args.Where(a => a.Equals("/UninstallCad2019", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.R2019, Guid.Parse(UninstallerCad2019));
                }
                //2020
                if (args.Where(a => a.Equals("/UninstallCad2020", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.R2020, Guid.Parse(UninstallerCad2020));
                }
                //2021
                if (args.Where(a => a.Equals("/UninstallCad2021", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.R2021, Guid.Parse(UninstallerCad2021));
                }
                //2022
                if (args.Where(a => a.Equals("/UninstallCad2022", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.R2022, Guid.Parse(UninstallerCad2022));
                }
                //2023
                if (args.Where(a => a.Equals("/UninstallCad2023", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.R2023, Guid.Parse(UninstallerCad2023));
                }
                //2024
                if (args.Where(a => a.Equals("/UninstallCad2024", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.R2024, Guid.Parse(UninstallerCad2024));
                }
                //2025
                if (args.Where(a => a.Equals("/UninstallCad2025", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.R2025, Guid.Parse(UninstallerCad2025));
                }
                //2026
                if (args.Where(a => a.Equals("/UninstallCad2026", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.R2026, Guid.Parse(UninstallerCad2026));
                }
                //2027
                if (args.Where(a => a.Equals("/UninstallCad2027", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.R2027, Guid.Parse(UninstallerCad2027));
                }

                //OEM 2017 autonomi per lingua
                if (args.Where(a => a.Equals("/UninstallCadOEM2017EN", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    // The OEM switch names put the language after the year, while the constant
                    // names put it before; the two are matched by hand in each block.
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2017EN, Guid.Parse(UninstallerCadOEMEN2017));
                }
                                                                //2017
                if (args.Where(a => a.Equals("/UninstallCadOEM2017IT", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2017IT, Guid.Parse(UninstallerCadOEMIT2017));
                }
                //OEM 2019 multilanguage
                if (args.Where(a => a.Equals("/UninstallCadOEM2019EN", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2019EN, Guid.Parse(UninstallerCadOEMEN2019));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2019IT", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2019IT, Guid.Parse(UninstallerCadOEMIT2019));
                }
                //OEM 2020 multilanguage
                if (args.Where(a => a.Equals("/UninstallCadOEM2020EN", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    // For the 2020 series the EN, DE and ES blocks pass the same GUID value and
                    // differ only in the VersioneCad member.
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2020EN, Guid.Parse(UninstallerCadOEMEN2020));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2020IT", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2020IT, Guid.Parse(UninstallerCadOEMIT2020));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2020DE", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2020DE, Guid.Parse(UninstallerCadOEMDE2020));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2020FR", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2020FR, Guid.Parse(UninstallerCadOEMFR2020));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2020ES", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2020ES, Guid.Parse(UninstallerCadOEMES2020));
                }
                //OEM 2021 autonomi per lingua
                if (args.Where(a => a.Equals("/UninstallCadOEM2021EN", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    // From here on, each language block passes its own distinct GUID.
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2021EN, Guid.Parse(UninstallerCadOEMEN2021));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2021IT", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2021IT, Guid.Parse(UninstallerCadOEMIT2021));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2021DE", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2021DE, Guid.Parse(UninstallerCadOEMDE2021));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2021FR", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2021FR, Guid.Parse(UninstallerCadOEMFR2021));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2021ES", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2021ES, Guid.Parse(UninstallerCadOEMES2021));
                }
                //OEM 2022 autonomi per lingua
                if (args.Where(a => a.Equals("/UninstallCadOEM2022EN", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2022EN, Guid.Parse(UninstallerCadOEMEN2022));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2022IT", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2022IT, Guid.Parse(UninstallerCadOEMIT2022));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2022DE", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2022DE, Guid.Parse(UninstallerCadOEMDE2022));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2022FR", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2022FR, Guid.Parse(UninstallerCadOEMFR2022));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2022ES", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2022ES, Guid.Parse(UninstallerCadOEMES2022));
                }
                //OEM 2023 autonomi per lingua
                if (args.Where(a => a.Equals("/UninstallCadOEM2023EN", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2023EN, Guid.Parse(UninstallerCadOEMEN2023));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2023IT", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2023IT, Guid.Parse(UninstallerCadOEMIT2023));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2023DE", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2023DE, Guid.Parse(UninstallerCadOEMDE2023));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2023FR", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2023FR, Guid.Parse(UninstallerCadOEMFR2023));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2023ES", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2023ES, Guid.Parse(UninstallerCadOEMES2023));
                }
                //OEM 2024 autonomi per lingua
                if (args.Where(a => a.Equals("/UninstallCadOEM2024EN", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2024EN, Guid.Parse(UninstallerCadOEMEN2024));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2024IT", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2024IT, Guid.Parse(UninstallerCadOEMIT2024));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2024DE", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2024DE, Guid.Parse(UninstallerCadOEMDE2024));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2024FR", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2024FR, Guid.Parse(UninstallerCadOEMFR2024));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2024ES", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2024ES, Guid.Parse(UninstallerCadOEMES2024));
                }
                //OEM 2025 autonomi per lingua
                if (args.Where(a => a.Equals("/UninstallCadOEM2025EN", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2025EN, Guid.Parse(UninstallerCadOEMEN2025));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2025IT", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2025IT, Guid.Parse(UninstallerCadOEMIT2025));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2025DE", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2025DE, Guid.Parse(UninstallerCadOEMDE2025));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2025FR", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2025FR, Guid.Parse(UninstallerCadOEMFR2025));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2025ES", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2025ES, Guid.Parse(UninstallerCadOEMES2025));
                }
                //OEM 2026 autonomi per lingua
                if (args.Where(a => a.Equals("/UninstallCadOEM2026EN", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2026EN, Guid.Parse(UninstallerCadOEMEN2026));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2026IT", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2026IT, Guid.Parse(UninstallerCadOEMIT2026));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2026DE", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2026DE, Guid.Parse(UninstallerCadOEMDE2026));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2026FR", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2026FR, Guid.Parse(UninstallerCadOEMFR2026));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2026ES", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2026ES, Guid.Parse(UninstallerCadOEMES2026));
                }
                //OEM 2027 autonomi per lingua
                if (args.Where(a => a.Equals("/UninstallCadOEM2027EN", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2027EN, Guid.Parse(UninstallerCadOEMEN2027));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2027IT", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2027IT, Guid.Parse(UninstallerCadOEMIT2027));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2027DE", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2027DE, Guid.Parse(UninstallerCadOEMDE2027));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2027FR", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2027FR, Guid.Parse(UninstallerCadOEMFR2027));
                }
                if (args.Where(a => a.Equals("/UninstallCadOEM2027ES", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteCadInstaller.UninstallCad(VersioneCad.OEM2027ES, Guid.Parse(UninstallerCadOEMES2027));
                }

                if (args.Where(a => a.Equals("/UninstallLiveUpdate", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    // LiveUpdate is handled after all Cad switches and before any Revit switch, so
                    // that is its position when several are given together.
                    Installers.IQuoteLiveUpdateInstaller.UninstallLiveUpdate();
                }
                //2021
                if (args.Where(a => a.Equals("/UninstallRevit2021", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    // Revit switches start at 2021. The 2020 constant has no switch here.
                    Installers.IQuoteRevitInstaller.UninstallRevit(VersioneRevit.R2021, Guid.Parse(UninstallerRevit2021));
                }
                //2022
                if (args.Where(a => a.Equals("/UninstallRevit2022", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteRevitInstaller.UninstallRevit(VersioneRevit.R2022, Guid.Parse(UninstallerRevit2022));
                }
                //2023
                if (args.Where(a => a.Equals("/UninstallRevit2023", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteRevitInstaller.UninstallRevit(VersioneRevit.R2023, Guid.Parse(UninstallerRevit2023));
                }
                //2024
                if (args.Where(a => a.Equals("/UninstallRevit2024", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteRevitInstaller.UninstallRevit(VersioneRevit.R2024, Guid.Parse(UninstallerRevit2024));
                }
                //2025
                if (args.Where(a => a.Equals("/UninstallRevit2025", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteRevitInstaller.UninstallRevit(VersioneRevit.R2025, Guid.Parse(UninstallerRevit2025));
                }
                //2026
                if (args.Where(a => a.Equals("/UninstallRevit2026", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    Installers.IQuoteRevitInstaller.UninstallRevit(VersioneRevit.R2026, Guid.Parse(UninstallerRevit2026));
                }
                //2027
                if (args.Where(a => a.Equals("/UninstallRevit2027", StringComparison.OrdinalIgnoreCase)).Any())
                {
                    // After the last switch Main falls through to the ending log without opening
                    // any window.
                    Installers.IQuoteRevitInstaller.UninstallRevit(VersioneRevit.R2027, Guid.Parse(UninstallerRevit2027));
                }
            }
            else
            {
                //Prima di fare qualsiasi cosa verifica se c'è qualche reboot pendente
                if (Installers.Utilities.CheckReboot())
                {
                    // A pending reboot stops the interactive setup before the operating-system
                    // check and before any window opens. The user must restart Windows and run the
                    // setup again.
                    MessageBox.Show($"There is a pending Reboot. Reboot your System and restart the installation procedure");
                    return;
                }

                //Check Requisiti sistema

                try
                {
                    // Throwing here sends an unsupported system into the same catch block as any
                    // other failure. The user therefore sees the fixed text "Check System
                    // Requirement Error", and ReturnCode values appear only in the log.
                    Log.Write($"Check Operating System Compatibility", LogFileLevel.Normal, nameof(Program), nameof(Main));
                    if (!Helper.IsValidOperatingSystem())
                    {
                        Log.Write($"End Check System Requirement: {ReturnCode.InvalidOS}",
                        LogFileLevel.Normal, nameof(Program), nameof(Main));
                        throw new Exception($"Check System Requirement Error");
                    }
                    Log.Write($"End Check System Requirement: {ReturnCode.Ok}",
                        LogFileLevel.Normal, nameof(Program), nameof(Main));

                    //Se il databsa non è stato specificato devo settare il valore di default
                    if (string.IsNullOrEmpty(DataBackupFile))
                    {
                        // Applied only when the setting is null or empty. A whitespace-only value
                        // is kept as it is.
                        DataBackupFile = "iQuote.bak";
                        Log.Write($"Restore DataBackupFile to default: {DataBackupFile}", LogFileLevel.Normal, nameof(Program), nameof(Main));
                    }
                }
                catch (Exception ex)
                {
                    // Logged at VeryHigh, so this entry appears even when the log is filtered to
                    // severe entries.
                    Log.Write($"Check System Requirement Exception: {ex.Message}", 
                        LogFileLevel.VeryHigh, nameof(Program), nameof(Main));
                    // The user sees only the exception message. Returning afterwards skips the
                    // setup window and the ending log entry.
                    MessageBox.Show(ex.Message);
                    return;
                }

                Log.Write("Opening SetupWindow", LogFileLevel.Normal, nameof(Program), nameof(Main));
                // Application.Run blocks until SetupWindow closes, running the message loop on
                // this STA thread. Only then does Main continue to the ending log.
                Application.Run(new SetupWindow());
            }
            // Reached after the uninstall switches or after the setup window closes, but never
            // after one of the earlier returns.
            Log.Write("Ending Main", LogFileLevel.High, nameof(Program), nameof(Main));
        } //Fine main
    }
}
