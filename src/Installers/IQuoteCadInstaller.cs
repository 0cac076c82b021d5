/*
 * Installs, detects and removes the CAD add-on for a set of host applications. InstallaIQuoteCad
 * walks SetupOptions.CadApplications, fetches each package through a modal PrepareForm, then
 * either runs an OEM setup executable or copies files into a version folder, and records the app
 * under the vendor key in HKLM. SearchAutoCAD builds the candidate CadApp list: OEM year and
 * language pairs not yet registered, plus detected host profiles without the add-on. UninstallCad
 * reads those HKLM records back through LookForRegistryKey, then deletes host entries, vendor
 * entries and the version folder. On the non-OEM path UpdateCadKey must run before
 * AddTrustedPaths, because the latter edits profiles under the subkey the merged .reg file
 * targets.
 */
using iQuoteSetup.Enums;
using iQuoteSetup.Models;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace iQuoteSetup.Installers
{
    /// <summary>
    /// Holds no state of its own: every method reads shared settings from SetupOptions and
    /// Program.TempFolder and works directly on the registry and the file system.
    /// </summary>
    public static class IQuoteCadInstaller
    {   
        /// <summary>
        /// Returns true when every app in SetupOptions.CadApplications is installed and registered,
        /// or when that list is null. The first failing step logs and returns false at once, so
        /// apps earlier in the list stay installed and later ones are not attempted. slot is the
        /// share of the progress bar this call owns, spread evenly over the apps.
        /// </summary>
        public static Boolean InstallaIQuoteCad(ProgressBar pb, Label lb, Int32 slot)
        {
            Log.Write("Starting InstallaIQuoteCad", LogFileLevel.High, "iQuoteCadInstaller", "InstallaIQuoteCad");

            try
            {
                // Both roots are created up front, and CreateDirectory does nothing for a folder
                // that already exists. PercorsoProgrammaCad goes through DirectoryInfo.FullName,
                // so a relative value resolves against the current directory.
                Directory.CreateDirectory(SetupOptions.PercorsoProgrammaRoot);
                Directory.CreateDirectory(new DirectoryInfo(SetupOptions.PercorsoProgrammaCad).FullName);

                // A null list skips straight to the ending log and returns true, so having nothing
                // to install counts as success.
                if (SetupOptions.CadApplications != null)
                {
                    // architecture selects the package subfolder under the temp Setup tree in both
                    // branches below.
                    String architecture = "x64";

                    if (!Environment.Is64BitOperatingSystem) // in case of x86 we always install x86 version
                    {
                        architecture = "x86";
                    }

                    // Integer division drops the remainder. With slot 100 and 3 apps each finished
                    // app adds 33, so the bar ends 1 short of the full slot. The Count() > 0 test
                    // keeps an empty list from dividing by zero.
                    Int32 increment = SetupOptions.CadApplications.Count() > 0 ? slot / SetupOptions.CadApplications.Count() : 0;

                    foreach (CadApp App in SetupOptions.CadApplications)
                    {
                        // The label is set and DoEvents repaints it before the blocking dialog and
                        // process work that follow.
                        lb.Text = Properties.Resources.Installing + String.Format(" {0} {1}", App.tipo, App.versione);
                        Application.DoEvents();                            

                        // The five OEM language types take the setup-executable path. Every other
                        // type, including the plain host type that SearchAutoCAD produces, takes
                        // the file-copy path in the else branch.
                        if (App.tipo == SoftwareType.AutoCAD_OEM_EN || App.tipo == SoftwareType.AutoCAD_OEM_IT || App.tipo == SoftwareType.AutoCAD_OEM_DE || App.tipo == SoftwareType.AutoCAD_OEM_ES || App.tipo == SoftwareType.AutoCAD_OEM_FR)
                        {
                            // The setup path is built as Setup\iQuoteCad\AutoCAD
                            // OEM\<language>\<architecture>\<version number>\Full\Setup.exe under
                            // the temp folder. The same pieces later locate the sibling Update
                            // folder.
                            String Setup = Path.Combine(Program.TempFolder, String.Format(@"Setup\iQuoteCad\AutoCAD OEM\{0}\{1}\{2}\Full\Setup.exe", App.GetLanguageOEM(), architecture, App.GetVersionNumber()));

                            String fileFull = App.GetIQZname("x64");
                            // The update package name is derived from the full one by swapping the
                            // _Full marker. A name without that marker yields the same name twice
                            // in the list.
                            String fileUpdate = fileFull.Replace("_Full", "_Update");

                            // PrepareForm runs modally and blocks until both packages have been
                            // handled. Its ReturnCode is read before Dispose, so the result
                            // outlives the form.
                            PrepareForm prepareForm = new PrepareForm(new List<String> { fileFull, fileUpdate }, true);
                            prepareForm.StartPosition = FormStartPosition.CenterParent;
                            prepareForm.ShowDialog();

                            ReturnCode returnCode = prepareForm.ReturnCode;
                            prepareForm.Dispose();

                            // Any non-Ok code aborts the whole install run, not just this app.
                            if (returnCode != ReturnCode.Ok)
                            {
                                Log.Write(String.Format("GetNecessaryData of {0} and {1} Error: Return Code {2}", fileFull, fileUpdate, returnCode), LogFileLevel.VeryHigh, "Program", "Main");
                                Application.DoEvents();

                                return false;
                            }

                            // The executable path is wrapped in quotes, so a temp folder
                            // containing spaces stays a single token.
                            ProcessStartInfo startInfo = new ProcessStartInfo(String.Format("\"{0}\"", Setup))
                            {                                
                                UseShellExecute = false,
                                WindowStyle = ProcessWindowStyle.Hidden,
                                Verb = "runas"
                            };

                            // The OEM 2024, 2025, 2026 and 2027 versions (EN to ES) each use their
                            // own setup.xml rewrite, product subfolder and argument set. Any other
                            // OEM value falls back to the older command-line switches with
                            // INSTALLDIR.
                            if (App.versione >= VersioneCad.OEM2024EN && App.versione <= VersioneCad.OEM2024ES)
                            {
                                // setup.xml sits beside Setup.exe. Its default Program Files root
                                // is replaced with App.Folder before the setup reads it, and
                                // App.Folder then gains the product subfolder. For example, C:\X
                                // becomes C:\X\iQuoteCAD 2024, which the update copy and the
                                // ExecutableFile value use afterwards. The range test relies on
                                // each year's VersioneCad members being declared contiguously from
                                // EN to ES.
                                String setupFile = Path.Combine(Path.GetDirectoryName(Setup), "setup.xml");

                                String setupData = File.ReadAllText(setupFile);
                                setupData = setupData.Replace(@"%ProgramFiles%\Apice Consulting", App.Folder);
                                // App.Folder is changed on the CadApp object held in
                                // SetupOptions.CadApplications, so any later reader of that object
                                // sees the subfolder path.
                                App.Folder = Path.Combine(App.Folder, "iQuoteCAD 2024");

                                // The rewritten file is saved as UTF-8 over the extracted copy in
                                // the temp tree.
                                File.WriteAllText(setupFile, setupData, System.Text.Encoding.UTF8);

                                // The enclosing branch admits only the five OEM types, so exactly
                                // one of these argument sets applies.
                                if (App.tipo == SoftwareType.AutoCAD_OEM_EN)
                                    startInfo.Arguments = "--silent --pf 573 --sn 92756103";
                                else if (App.tipo == SoftwareType.AutoCAD_OEM_IT)
                                    startInfo.Arguments = "--silent --pf 573 --sn 92756202";
                                else if (App.tipo == SoftwareType.AutoCAD_OEM_DE)
                                    startInfo.Arguments = "--silent --pf 573 --sn 92756398";
                                else if (App.tipo == SoftwareType.AutoCAD_OEM_FR)
                                    startInfo.Arguments = "--silent --pf 573 --sn 92756497";
                                else if (App.tipo == SoftwareType.AutoCAD_OEM_ES)
                                    startInfo.Arguments = "--silent --pf 573 --sn 92756596";
                            }
                            else if (App.versione >= VersioneCad.OEM2025EN && App.versione <= VersioneCad.OEM2025ES)
                            {
                                // Same rewrite as the 2024 branch, with the 2025 product subfolder
                                // and its own argument set.
                                String setupFile = Path.Combine(Path.GetDirectoryName(Setup), "setup.xml");

                                String setupData = File.ReadAllText(setupFile);
                                setupData = setupData.Replace(@"%ProgramFiles%\Apice Consulting", App.Folder);
                                App.Folder = Path.Combine(App.Folder, "iQuoteCAD 2025");

                                File.WriteAllText(setupFile, setupData, System.Text.Encoding.UTF8);

                                if (App.tipo == SoftwareType.AutoCAD_OEM_EN)
                                    startInfo.Arguments = "--silent --pf 574 --sn 81083313";
                                else if (App.tipo == SoftwareType.AutoCAD_OEM_IT)
                                    startInfo.Arguments = "--silent --pf 574 --sn 81083412";
                                else if (App.tipo == SoftwareType.AutoCAD_OEM_DE)
                                    startInfo.Arguments = "--silent --pf 574 --sn 81083511";
                                else if (App.tipo == SoftwareType.AutoCAD_OEM_FR)
                                    startInfo.Arguments = "--silent --pf 574 --sn 81083610";
                                else if (App.tipo == SoftwareType.AutoCAD_OEM_ES)
                                    startInfo.Arguments = "--silent --pf 574 --sn 81083709";
                            }
                            else if (App.versione >= VersioneCad.OEM2026EN && App.versione <= VersioneCad.OEM2026ES)
                            {
                                // Same rewrite as the 2024 branch, with the 2026 product subfolder
                                // and its own argument set.
                                String setupFile = Path.Combine(Path.GetDirectoryName(Setup), "setup.xml");

                                String setupData = File.ReadAllText(setupFile);
                                setupData = setupData.Replace(@"%ProgramFiles%\Apice Consulting", App.Folder);
                                App.Folder = Path.Combine(App.Folder, "iQuoteCAD 2026");

                                File.WriteAllText(setupFile, setupData, System.Text.Encoding.UTF8);

                                if (App.tipo == SoftwareType.AutoCAD_OEM_EN)
                                    startInfo.Arguments = "--silent --pf 575 --sn 31609722";
                                else if (App.tipo == SoftwareType.AutoCAD_OEM_IT)
                                    startInfo.Arguments = "--silent --pf 575 --sn 31609821";
                                else if (App.tipo == SoftwareType.AutoCAD_OEM_DE)
                                    startInfo.Arguments = "--silent --pf 575 --sn 31609920";
                                else if (App.tipo == SoftwareType.AutoCAD_OEM_FR)
                                    startInfo.Arguments = "--silent --pf 575 --sn 31610019";
                                else if (App.tipo == SoftwareType.AutoCAD_OEM_ES)
                                    startInfo.Arguments = "--silent --pf 575 --sn 31610118";
                            }
                            else if (App.versione >= VersioneCad.OEM2027EN && App.versione <= VersioneCad.OEM2027ES)
                            {
                                // Same rewrite as the 2024 branch, with the 2027 product subfolder
                                // and its own argument set.
                                String setupFile = Path.Combine(Path.GetDirectoryName(Setup), "setup.xml");

                                String setupData = File.ReadAllText(setupFile);
                                setupData = setupData.Replace(@"%ProgramFiles%\Apice Consulting", App.Folder);
                                App.Folder = Path.Combine(App.Folder, "iQuoteCAD 2027");

                                File.WriteAllText(setupFile, setupData, System.Text.Encoding.UTF8);

                                if (App.tipo == SoftwareType.AutoCAD_OEM_EN)
                                    startInfo.Arguments = "--silent --pf 575 --sn 66685912";
                                else if (App.tipo == SoftwareType.AutoCAD_OEM_IT)
                                    startInfo.Arguments = "--silent --pf 575 --sn 66686011";
                                else if (App.tipo == SoftwareType.AutoCAD_OEM_DE)
                                    startInfo.Arguments = "--silent --pf 575 --sn 66686110";
                                else if (App.tipo == SoftwareType.AutoCAD_OEM_FR)
                                    startInfo.Arguments = "--silent --pf 575 --sn 66686209";
                                else if (App.tipo == SoftwareType.AutoCAD_OEM_ES)
                                    startInfo.Arguments = "--silent --pf 575 --sn 66686308";
                            }
                            else
							{
                                // In the fallback, INSTALLDIR receives App.Folder unchanged, with
                                // no product subfolder appended. The folder is quoted inside the
                                // argument string.
                                startInfo.Arguments = String.Format("/w /t /qb /c AOEM: INSTALLDIR=\"{0}\" InstallLevel=5", App.Folder);
                            }

                            Process process = new Process() { StartInfo = startInfo };

                            Log.Write(String.Format("Process Start: {0} {1}", startInfo.FileName, startInfo.Arguments), LogFileLevel.High, "iQuoteCadOEMInstaller", "InstallaiQuoteCad");

                            // WaitForExit blocks until the setup finishes. The exit code is only
                            // logged, so a nonzero code does not stop the update copy or the
                            // registration.
                            process.Start();
                            process.WaitForExit();

                            Log.Write(String.Format("Process ExitCode: {0}", process.ExitCode), LogFileLevel.High, "iQuoteCadOEMInstaller", "InstallaiQuoteCad");
                            process.Dispose();

                            try
                            {
                                // The Update tree is copied into App.Folder, which for the yearly
                                // OEM branches already includes the product subfolder.
                                Utilities.CopyFolder(Path.Combine(Program.TempFolder, $@"Setup\iQuoteCad\AutoCAD OEM\{App.GetLanguageOEM()}\{architecture}\{App.GetVersionNumber()}\Update"), App.Folder);
                            }
                            catch (Exception err)
                            {
                                Log.Write(String.Format("Exception in InstallaIQuoteCad: {0}", err.Message), LogFileLevel.VeryHigh, "iQuoteCadOEMOtherFiles", "InstallaIQuoteCad");                                
                                return false;
                            }

                            #region Registry

                            try
                            {
                                // The vendor key is opened writable and created when it is
                                // missing. Its Path value records PercorsoProgrammaCad, which
                                // CheckCADInstallazione and UninstallCad read later.
                                RegistryKey regkeyAcc = Registry.LocalMachine.OpenSubKey(@"Software\Dranedex Consulting\iQuoteCad", true);
                                if (regkeyAcc == null)
                                {
                                    regkeyAcc = Registry.LocalMachine.CreateSubKey(@"Software\Dranedex Consulting\iQuoteCad");
                                }
                                regkeyAcc.SetValue("Path", SetupOptions.PercorsoProgrammaCad, RegistryValueKind.String);

                                RegistryKey regkeyApp = regkeyAcc.OpenSubKey("Applications", true);
                                if (regkeyApp == null)
                                {
                                    regkeyApp = regkeyAcc.CreateSubKey("Applications");
                                }

                                // There is one subkey per app, named by Descrizione, so installing
                                // the same description again reuses and overwrites its values.
                                RegistryKey regkeyCad = regkeyApp.OpenSubKey(App.Descrizione, true);
                                if (regkeyCad == null)
                                {
                                    regkeyCad = regkeyApp.CreateSubKey(App.Descrizione);
                                }

                                // ExecutableFile points at the OEM executable inside App.Folder.
                                // Chiave stores SubKey, which LookForRegistryKey hands back to
                                // UninstallCad. Type holds the enum name that LookForRegistryKey
                                // parses to match a version.
                                regkeyCad.SetValue("ExecutableFile", Path.Combine(App.Folder, "iQCad.exe"), RegistryValueKind.String);
                                regkeyCad.SetValue("Chiave", App.SubKey, RegistryValueKind.String);
                                regkeyCad.SetValue("Type", App.versione.ToString(), RegistryValueKind.String);
                                regkeyCad.Dispose();

                                regkeyApp.Dispose();
                                regkeyAcc.Dispose();
                            }
                            catch (Exception err)
                            {
                                Log.Write(String.Format("Exception in InstallaIQuoteCad: {0}", err.Message), LogFileLevel.VeryHigh, "IQuoteInstaller", "InstallaIQuoteCad");                                
                                return false;
                            }

                            #endregion
                        }
                        else
                        {
                            // On the non-OEM path, package files come from the version-named
                            // folder under the architecture folder of the temp Setup tree.
                            String CAD_Folder = Path.Combine(Program.TempFolder, @"Setup", @"iQuoteCad", @"AutoCAD", architecture, App.versione.ToString());
                            String file = App.GetIQZname("x64");

                            // Only one package is requested here; no separate update package is
                            // fetched.
                            PrepareForm prepareForm = new PrepareForm(new List<String> { file }, true);                                                        
                            prepareForm.StartPosition = FormStartPosition.CenterParent;
                            prepareForm.ShowDialog();
                            ReturnCode returnCode = prepareForm.ReturnCode;
                            prepareForm.Dispose();

                            if (returnCode != ReturnCode.Ok)
                            {
                                Log.Write(String.Format("GetNecessaryData of {0} Error: Return Code {1}", file, returnCode), LogFileLevel.VeryHigh, "Program", "Main");
                                Application.DoEvents();
                                return false;
                            }

                            try
                            {
                                // Files land in PercorsoProgrammaCad\<versione name>. UpdateCadKey
                                // writes this same folder as the path, AddTrustedPaths adds it to
                                // TRUSTEDPATHS, and UninstallCad deletes it.
                                Utilities.CopyFolder(CAD_Folder, Path.Combine(SetupOptions.PercorsoProgrammaCad, App.versione.ToString()));
                            }
                            catch (Exception err)
                            {
                                Log.Write(String.Format("Exception in InstallaIQuoteCad: {0}", err.Message), LogFileLevel.VeryHigh, "IQuoteInstaller", "InstallaIQuoteCad");
                                return false;
                            }

                            #region Registry

                            try
                            {
                                RegistryKey regkeyAcc = Registry.LocalMachine.OpenSubKey(@"Software\Dranedex Consulting\iQuoteCad", true);
                                if (regkeyAcc == null)
                                {
                                    regkeyAcc = Registry.LocalMachine.CreateSubKey(@"Software\Dranedex Consulting\iQuoteCad");
                                }
                                regkeyAcc.SetValue("Path", SetupOptions.PercorsoProgrammaCad, RegistryValueKind.String);

                                RegistryKey regkeyApp = regkeyAcc.OpenSubKey("Applications", true);
                                if (regkeyApp == null)
                                {
                                    regkeyApp = regkeyAcc.CreateSubKey("Applications");
                                }

                                RegistryKey regkeyCad = regkeyApp.OpenSubKey(App.Descrizione, true);
                                if (regkeyCad == null)
                                {
                                    regkeyCad = regkeyApp.CreateSubKey(App.Descrizione);
                                }
                                // Unlike the OEM branch, ExecutableFile points at the host's own
                                // executable in App.Folder, which SearchAutoCAD filled from the
                                // host's install location.
                                regkeyCad.SetValue("ExecutableFile", Path.Combine(App.Folder, "Acad.exe"), RegistryValueKind.String);
                                regkeyCad.SetValue("Chiave", App.SubKey, RegistryValueKind.String);
                                regkeyCad.SetValue("Type", App.versione.ToString(), RegistryValueKind.String);
                                regkeyCad.Dispose();

                                regkeyApp.Dispose();
                                regkeyAcc.Dispose();

                                // Order matters here: UpdateCadKey merges the .reg file for the
                                // host subkey before AddTrustedPaths opens the profiles under it.
                                // Both calls sit inside this try, so a failure in either returns
                                // false.
                                UpdateCadKey(App);
                                AddTrustedPaths(App);
                            }
                            catch (Exception err)
                            {
                                Log.Write(String.Format("Exception in InstallaIQuoteCad: {0}", err.Message), LogFileLevel.VeryHigh, "IQuoteInstaller", "InstallaIQuoteCad");                                
                                return false;
                            }

                            #endregion
                        }

                        // Progress advances only after an app completes, because every failing
                        // step has already returned.
                        pb.Increment(increment);
                        Application.DoEvents();
                    }
                }
            }
            catch (Exception err)
            {
                // This catches failures outside the inner try blocks, such as setup.xml I/O,
                // process start or PrepareForm errors, and reports false.
                Log.Write(String.Format("Exception in InstallaIQuoteCad: {0}", err.Message), LogFileLevel.VeryHigh, "IQuoteInstaller", "InstallaIQuoteCad");                
                return false;
            }

            Log.Write("Ending InstallaIQuoteCad", LogFileLevel.High, "iQuoteCadInstaller", "InstallaIQuoteCad");
            return true;
        }

        /// <summary>
        /// Builds the list of apps that can be installed. It first adds each OEM year and language
        /// pair with no registration under the vendor key, then each detected host profile without
        /// the add-on, and sorts the result by version name in descending order.
        /// </summary>
        public static List<CadApp> SearchAutoCAD()
        {
            List<CadApp> elencoApp = new List<CadApp>();

            // Walks vendor key, then iQuoteCad, then release, then keyName in HKLM, and adds app
            // as soon as any level is missing. When the whole chain exists the app counts as
            // installed and is left out. The using blocks release each key on every return path.
            void AddIfMissingOem(CadApp app, String release, String keyName)
            {
                using (RegistryKey regDranedex = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Dranedex Consulting"))
                {
                    if (regDranedex == null) { elencoApp.Add(app); return; }

                    using (RegistryKey regIqCad = regDranedex.OpenSubKey("iQuoteCad"))
                    {
                        if (regIqCad == null) { elencoApp.Add(app); return; }

                        using (RegistryKey regRelease = regIqCad.OpenSubKey(release))
                        {
                            if (regRelease == null) { elencoApp.Add(app); return; }

                            using (RegistryKey regToCheck = regRelease.OpenSubKey(keyName))
                            {
                                if (regToCheck == null) { elencoApp.Add(app); return; }
                            }
                        }
                    }
                }
            }

            // Each row gives the release subkey name, the VersioneCad name prefix and the code
            // that is embedded in key names.
            var oems = new (string Release, string Base, string Code)[]
            {
                ("R28", "OEM2024", "7101"),
                ("R29", "OEM2025", "8101"),
                ("R30", "OEM2026", "9101"),
                ("R31", "OEM2027", "A101"),
            };

            // Desc is display text, Lang the key-name suffix, Suffix the VersioneCad suffix and
            // Tipo the install type.
            var languageMapping = new (String Desc, String Lang, String Suffix, SoftwareType Tipo)[]
            {
                ("English", "409", "EN", SoftwareType.AutoCAD_OEM_EN),
                ("Italiano", "410", "IT", SoftwareType.AutoCAD_OEM_IT),
                ("Deutsch", "407", "DE", SoftwareType.AutoCAD_OEM_DE),
                ("Français", "40C", "FR", SoftwareType.AutoCAD_OEM_FR),
                ("Español", "40A", "ES", SoftwareType.AutoCAD_OEM_ES),
            };

            // The nested loops build 4 × 5 = 20 candidate OEM apps, and each one is kept only when
            // it is missing.
            foreach (var o in oems)
            {
                foreach (var lg in languageMapping)
                {
                    CadApp application = new CadApp();
                    application.Descrizione = "iQuoteCAD " + o.Base + " " + lg.Desc;
                    // The first two letters of Desc, upper-cased, form the enum suffix: English
                    // gives EN, Italiano IT, Deutsch DE, Français FR and Español ES, which matches
                    // Suffix in all five rows. Enum.Parse then ToString yields the folder name,
                    // for example OEM2025IT. Parse throws for a name that is not an enum member.
                    application.Folder = Path.Combine(SetupOptions.PercorsoProgrammaCad, Enum.Parse(typeof(VersioneCad), o.Base + lg.Desc.Substring(0, 2).ToUpper()).ToString());
                    // SubKey is the HKCU path that UpdateCadKey writes into the .reg template and
                    // AddTrustedPaths reopens. For example, the R29/8101 row with Italiano ends in
                    // \R29\IQCAD-8101:410.
                    application.SubKey = @"HKEY_CURRENT_USER\SOFTWARE\Dranedex Consulting\iQuoteCad\" + o.Release + @"\" + "IQCAD-" + o.Code + ":" + lg.Lang;
                    application.versione = (VersioneCad)Enum.Parse(typeof(VersioneCad), o.Base + lg.Suffix);
                    application.tipo = lg.Tipo;

                    // The existence check looks in HKLM with the same release and a key name that
                    // differs from SubKey only in case; registry lookups ignore case.
                    AddIfMissingOem(application, o.Release, "iQCad-" + o.Code + ":" + lg.Lang);
                }
            }

            // The whole host scan is wrapped, so a registry error there still returns the OEM
            // entries already collected.
            try
            {
                if (Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Autodesk\AutoCAD") != null)
                {
                    // Maps each host release subkey to its VersioneCad value and to the prefix
                    // that its profile subkey names must start with.
                    var dic = new Dictionary<string, (VersioneCad, string)>
                    {
                        { "R24.3", (VersioneCad.R2024, "ACAD-71") },
                        { "R25.0", (VersioneCad.R2025, "ACAD-81") },
                        { "R25.1", (VersioneCad.R2026, "ACAD-91") },
                        { "R26.0", (VersioneCad.R2027, "ACAD-A1") },
                    };

                    foreach (var kvp in dic)
                    {
                        string v = kvp.Key;
                        var (tipo, productCode) = kvp.Value;

                        RegistryKey regAuto = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Autodesk\AutoCAD\" + v);
                        if (regAuto != null)
                        {
                            // Only subkeys whose names contain a colon are treated as profiles.
                            foreach (string str in regAuto.GetSubKeyNames().Where(a => a.Contains(":")))
                            {
                                try
                                {
                                    RegistryKey regAutoVersion = regAuto.OpenSubKey(str);

                                    // Registry names ignore case; some registries hand them back lower-cased.
                                    string[] Chiave = str.ToUpper().Split(':');
                                    // A name must split into exactly two parts. continue inside
                                    // the try moves on to the next subkey.
                                    if (Chiave.Length != 2) continue;

                                    // The prefix test keeps only profiles of this release's
                                    // product code. For example, under R25.0 a name starting
                                    // ACAD-81 passes and any other prefix is skipped.
                                    if (!Chiave[0].StartsWith(productCode)) continue;

                                    String registry = @"SOFTWARE\Autodesk\AutoCAD\" + v + @"\" + str;
                                    // The same key is opened again by full path to read
                                    // ProductName and AcadLocation. The null-conditional reads
                                    // turn a missing key or value into null instead of throwing.
                                    RegistryKey key = Registry.LocalMachine.OpenSubKey(registry);
                                    String name = key?.GetValue("ProductName")?.ToString();
                                    String folder = key?.GetValue("AcadLocation")?.ToString();
                                    String[] applications = regAutoVersion.OpenSubKey("Applications")?.GetSubKeyNames();

                                    // A profile is offered only when it has both a name and a
                                    // location and none of its Applications subkeys contains
                                    // IQUOTECAD in any case. A missing Applications key counts as
                                    // not installed.
                                    if (name != null && folder != null)
                                    {
                                        if (applications == null || !applications.Any(a => a.ToUpper().Contains("IQUOTECAD")))
                                        {
                                            // SubKey takes the key's full name, which starts with
                                            // the hive name. Later code strips that first segment
                                            // before reopening the rest.
                                            elencoApp.Add(new CadApp()
                                            {
                                                Descrizione = name, Folder = folder, SubKey = regAutoVersion.Name, versione = tipo, tipo = SoftwareType.AutoCAD,
                                            });
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                }
            }
            catch { }

            // Sorting uses the enum name as a string, not its numeric value. R2027 comes before
            // R2024, and names starting with R come before those starting with OEM.
            return elencoApp.OrderByDescending(a => a.versione.ToString()).ToList();
        }

        /// <summary>
        /// Reports installed only when the registered program root exists and one of its version
        /// folders contains iQuoteAcad.dll. A missing key, a missing value or a missing file all
        /// give false.
        /// </summary>
        public static Boolean CheckCADInstallazione()
        {
            Log.Write("Starting CheckCADInstallazione", LogFileLevel.Normal, "iQuoteCadInstaller", "CheckCADInstallazione");

            using (RegistryKey regIqCad = Registry.LocalMachine.OpenSubKey(@"Software\Dranedex Consulting\iQuoteCad"))
            {
                if (regIqCad != null)
                {
                    var RegIqCadPath = regIqCad.GetValue("Path");
                    if (RegIqCadPath != null)
                    {
                        // The && stops before the search when the folder is gone. GetFiles with
                        // AllDirectories walks every subfolder under Path, so a match in any
                        // version folder counts.
                        if (Directory.Exists(RegIqCadPath.ToString()) && Directory.GetFiles(RegIqCadPath.ToString(), "iQuoteAcad.dll", SearchOption.AllDirectories).Any())
                        {
                            Log.Write("Ending CheckCADInstallazione", LogFileLevel.Normal, "iQuoteCadInstaller", "CheckCADInstallazione");
                            return true;
                        }
                    }
                }
            }

            Log.Write("Ending CheckCADInstallazione", LogFileLevel.Normal, "iQuoteCadInstaller", "CheckCADInstallazione");
            return false;
        }

        /// <summary>
        /// Reads every app subkey under the vendor Applications key. For each one whose Type parses
        /// to tipo, it appends the subkey's own name to Descr and its Chiave value to the returned
        /// list, so the two lists stay index-aligned.
        /// </summary>
        private static List<String> LookForRegistryKey(VersioneCad tipo, ref List<String> Descr)
        {
            List<String> listP = new List<String>();
            using (RegistryKey regIq = Registry.LocalMachine.OpenSubKey(@"Software\Dranedex Consulting\iQuoteCad\Applications"))
            {
                if (regIq != null)
                {
                    string[] keyNames = regIq.GetSubKeyNames();

                    if (keyNames != null)
                    {
                        foreach (string key in keyNames)
                        {
                            using (RegistryKey regIqKey = regIq.OpenSubKey(key))
                            {
                                if (regIqKey != null)
                                {
                                    // Type is the enum name that InstallaIQuoteCad wrote for this
                                    // app.
                                    string versionCad = regIqKey.GetValue("Type").ToString();
                                    // TryParse sets ver to its default when parsing fails, so an
                                    // unparsable Type only matches a tipo equal to that default.
                                    Enum.TryParse(versionCad, out VersioneCad ver);
                                    if (ver == tipo)
                                    {
                                        // Name is the key's full path, so its last segment is the
                                        // subkey name: ...\Applications\Foo gives Foo.
                                        Descr.Add(regIqKey.Name.Split('\\').Last());
                                        listP.Add(regIqKey.GetValue("Chiave").ToString());
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return listP;
        }

        /// <summary>
        /// Removes one installed version: the add-on entry under each recorded host key, the vendor
        /// app entries of that type, the uninstall entry for UninstallerKey, and the version
        /// folder. Errors while deleting host keys are caught, and the later steps still run.
        /// </summary>
        public static void UninstallCad(VersioneCad tipo, Guid UninstallerKey)
        {
            Log.Write("Starting UninstallCad", LogFileLevel.High, "IQuoteCadInstaller", "UninstallCad");
            // percorso stays empty when the vendor key or its Path value is absent.
            String percorso = "";
            List<String> Descrizione = new List<String>();

            // Descrizione collects the matching app subkey names. The returned list holds their
            // Chiave paths in the same order.
            List<String> elencoPercorsi = LookForRegistryKey(tipo, ref Descrizione);

            using (RegistryKey regIqCad = Registry.LocalMachine.OpenSubKey(@"Software\Dranedex Consulting\iQuoteCad"))
            {
                if (regIqCad != null)
                {
                    var RegIqCadPath = regIqCad.GetValue("Path");
                    if (RegIqCadPath != null)
                    {
                        percorso = RegIqCadPath.ToString();
                    }
                }
            }

            try
            {
                // Each Chiave is a full key path that starts with the hive name. The first segment
                // and its backslash are dropped, and the rest is opened under LocalMachine:
                // HIVE\A\B becomes A\B\Applications.
                foreach (String s in elencoPercorsi)
                {
                    Boolean toDelete = false;
                    String[] split = s.Split('\\');
                    String firstKey = split[0];
                    // A Chiave without a backslash throws here, and the catch around the loop
                    // absorbs it together with the entries after it.
                    String cutKey = s.Substring(firstKey.Length + 1);

                    using (RegistryKey regApp = Registry.LocalMachine.OpenSubKey(cutKey + @"\Applications", true))
                    {
                        if (regApp != null)
                        {
                            // A read-only handle checks that the subkey exists before the writable
                            // Applications key deletes it.
                            using (RegistryKey regIqkey = regApp.OpenSubKey("iQuoteCad"))
                            {
                                if (regIqkey != null)
                                {
                                    toDelete = true;
                                }
                            }

                            if (toDelete)
                            {
                                // The whole subtree goes. The false flag keeps a missing key from
                                // throwing.
                                regApp.DeleteSubKeyTree("iQuoteCad", false);
                            }
                        }
                    }
                }

            }
            catch (Exception)
            { }

            foreach (String subKeyProfiles in Descrizione)
            {
                // Each vendor app entry of this type is deleted through a path built as
                // iQuoteCad\Applications\<name>.
                Utilities.DeleteRegistryKey(Path.Combine("iQuoteCad", "Applications", subKeyProfiles));
            }

            // The caller's GUID selects the uninstall entry to remove.
            Utilities.DeleteUnistallRegistryKey(UninstallerKey);

            // An empty percorso touches no folder, and a version folder that isn't there (an OEM
            // version installs elsewhere) is skipped.
            if (percorso != "")
            {
                if (Directory.Exists(Path.Combine(percorso, tipo.ToString())))
                    Directory.Delete(Path.Combine(percorso, tipo.ToString()), true);

                // Once the version folder is gone, the parent of percorso is removed only when no
                // file remains anywhere under it; empty subfolders do not keep it. For example,
                // with percorso C:\P\Cad, C:\P is deleted if it holds no files.
                if (Directory.GetFiles(Path.GetDirectoryName(percorso), "*.*", SearchOption.AllDirectories).Count() == 0)
                {
                    Directory.Delete(Path.GetDirectoryName(percorso), true);
                }
            }

            Log.Write("Ending UninstallCad", LogFileLevel.High, "IQuoteCadInstaller", "UninstallCad");
        }

        /// <summary>
        /// Writes the embedded template into the temp tree and replaces %key% with App.SubKey and
        /// %path% with the escaped version folder. It then saves the result as update.reg and
        /// merges it silently through regedit.
        /// </summary>
        private static void UpdateCadKey(CadApp App)
        {
            String temp = Path.Combine(Program.TempFolder, "Setup", "iQuoteCad", "AutoCAD", "template.reg");
            // The template is written out first so that it can be read line by line as text.
            File.WriteAllBytes(temp, Resource1.template_reg);

            var oldLines = File.ReadAllLines(temp).ToList();
            List<String> newLines = new List<String>();
            foreach (String s in oldLines)
            {
                if (s.Contains("%key%") || s.Contains("%path%"))
                {
                    if (s.Contains("%key%"))
                        newLines.Add(s.Replace("%key%", App.SubKey));
                    if (s.Contains("%path%"))
                        newLines.Add(s.Replace("%path%", $@"{SetupOptions.PercorsoProgrammaCad}\{App.versione}".Replace("\\", "\\\\")));
                }
                else
                {
                    newLines.Add(s);
                }
            }

            // update.reg is written one level above the template, directly in Setup\iQuoteCad.
            File.WriteAllLines(Path.Combine(Program.TempFolder, "Setup", "iQuoteCad", "update.reg"), newLines);
            // The /s switch merges the generated file without a confirmation prompt. WaitForExit
            // makes sure the keys are in place before AddTrustedPaths reads the profiles under the
            // same subkey. The file's path is quoted, since the temp folder may hold spaces.
            Process process = Process.Start("regedit.exe", $"/s \"{Path.Combine(Program.TempFolder, "Setup", "iQuoteCad", "update.reg")}\"");
            process.WaitForExit();
        }

        /// <summary>
        /// Opens &lt;SubKey without its hive&gt;\Profiles under CurrentUser and makes sure each
        /// profile's TRUSTEDPATHS covers the version folder. A missing or empty value is set to the
        /// folder, and any other value gets it appended after a semicolon. A value that already
        /// contains the program root text is left unchanged.
        /// </summary>
        private static void AddTrustedPaths(CadApp App)
        {
            // index is the length of the hive segment: HKEY_CURRENT_USER\SOFTWARE\A gives
            // SOFTWARE\A, which is then opened under CurrentUser.
            int index = App.SubKey.Split('\\')[0].Length;
            string shortApp = App.SubKey.Substring(index + 1);

            using (RegistryKey regProfiles = Registry.CurrentUser.OpenSubKey($@"{shortApp}\Profiles", true))
            {
                foreach (String sk in regProfiles.GetSubKeyNames())
                {
                    using (RegistryKey regVariables = regProfiles.OpenSubKey($@"{sk}\Variables", true))
                    {
                        var keyValue = regVariables.GetValue("TRUSTEDPATHS");

                        // When the root text is absent, an existing value such as C:\a becomes
                        // C:\a;<root>\<versione>.
                        if (keyValue != null && !keyValue.ToString().Contains(SetupOptions.PercorsoProgrammaCad))
                        {
                            if (keyValue.ToString() == "")
                            {
                                regVariables.SetValue("TRUSTEDPATHS", $@"{SetupOptions.PercorsoProgrammaCad}\{App.versione}", RegistryValueKind.String);
                            }
                            else
                            {
                                regVariables.SetValue("TRUSTEDPATHS", keyValue.ToString() + ";" + $@"{SetupOptions.PercorsoProgrammaCad}\{App.versione}", RegistryValueKind.String);
                            }
                        }
                        else if (keyValue == null)
                        {
                            // No value exists yet, so one is created holding only the version
                            // folder.
                            regVariables.SetValue("TRUSTEDPATHS", $@"{SetupOptions.PercorsoProgrammaCad}\{App.versione}", RegistryValueKind.String);
                        }
                    }
                }
            }
        }
    }
}
