/*
 * Installs, detects and removes the back-office web application and its companion Windows service.
 * BackOfficeInstall first unpacks its setup package into Program.TempFolder through a modal
 * PrepareForm. It then runs a fixed chain of hidden cmd.exe steps: ASP.NET registration, adding
 * the IIS application, and the deploy script. After that it records paths under HKLM, resets IIS
 * and finally calls SQLInstaller.AddAppPoolUser. ServiceInstall installs and starts the service
 * only when no service with its display name exists, and otherwise only starts it if it is
 * stopped. CheckBackOfficeInstallazione and UninstallBackOffice both depend on the "Path" registry
 * value that BackOfficeInstall writes.
 */
using iQuoteSetup.Enums;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;

namespace iQuoteSetup.Installers
{
    public static class BackOfficeInstaller
    {
        /// <summary>
        /// Returns true only when every step completes. A thrown exception, a registry key that can
        /// be neither opened nor created, or a false from AddAppPoolUser ends the run with false.
        /// The exit codes of the child processes are only logged and never decide the result.
        /// </summary>
        public static bool BackOfficeInstall()
        {
            Log.Write("Starting BackOfficeInstall", LogFileLevel.Normal, "BackOfficeInstaller", "BackOfficeInstall");
            try
            {
                // The package must be unpacked before anything else, because the deploy script
                // later runs from the unpacked temp folder. The form's ReturnCode is read before
                // the form is disposed.
                var pf = new PrepareForm(new List<string> { "Setup_iQuoteBackOffice.iqz" }, true);
                pf.StartPosition = FormStartPosition.CenterParent;
                pf.ShowDialog();
                var rc = pf.ReturnCode;
                pf.Dispose();
                if (rc != ReturnCode.Ok)
                {
                    Log.Write($"GetNecessaryData of Setup_iQuoteBackOffice.iqz Error: Return Code {rc}", LogFileLevel.VeryHigh, "Program", "Main");
                    // Pending window messages are processed before the method returns false.
                    Application.DoEvents();
                    return false;
                }
                // This is the folder where the unpacked back-office files and the deploy script
                // are expected.
                var CopiaPercorso = Path.Combine(Program.TempFolder, "Setup/iQuoteBackOffice");
                string command;
                try
                {
                    // The 64-bit Framework folder is chosen on a 64-bit OS. %windir% in the
                    // command is expanded by cmd.exe, not by .NET, which is why the command goes
                    // through cmd /c.
                    if (Environment.Is64BitOperatingSystem)
                        command = @"%windir%\Microsoft.NET\Framework64\v4.0.30319\aspnet_regiis -i";
                    else
                        command = @"%windir%\Microsoft.NET\Framework\v4.0.30319\aspnet_regiis -i";

                    var startInfo = new ProcessStartInfo("cmd.exe", "/c " + command) { WindowStyle = ProcessWindowStyle.Hidden, UseShellExecute = false, Verb = "runas" };
                    startInfo.CreateNoWindow = Program.HideInstallerWindow;
                    var process = new Process() { StartInfo = startInfo };
                    Log.Write($"Process Start: {command}", LogFileLevel.High, "BackOfficeInstaller", "BackOfficeInstall");
                    process.Start();
                    process.WaitForExit();
                    Log.Write($"Process ExitCode: {process.ExitCode}", LogFileLevel.High, "BackOfficeInstaller", "BackOfficeInstall");
                }
                catch (Exception ex)
                {
                    // A failure here stops the run before the IIS application is added.
                    Log.Write($"Exception in BackOfficeInstall: {ex.Message}", LogFileLevel.VeryHigh, "BackOfficeInstaller", "BackOfficeInstall");
                    return false;
                }

                var system32Path = Environment.GetFolderPath(Environment.SpecialFolder.System);
                try
                {
                    // The physical folder is created before the IIS application is pointed at it
                    // and before the deploy script fills it.
                    Directory.CreateDirectory(SetupOptions.PercorsoProgrammaBackoffice);
                    // This adds an application at a fixed virtual path under the IIS Default Web
                    // Site, with the back-office folder as its physical path.
                    command = $@"{system32Path}/inetsrv/appcmd add app /site.name:""Default Web Site"" /path:/iQuote /physicalpath:""{SetupOptions.PercorsoProgrammaBackoffice}""";
                    var startInfo = new ProcessStartInfo($@"{system32Path}\cmd.exe", "/c " + command);
                    startInfo.CreateNoWindow = Program.HideInstallerWindow;
                    startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    startInfo.UseShellExecute = false;
                    startInfo.Verb = "runas";
                    var process = new Process() { StartInfo = startInfo };
                    Log.Write($"Process Start: {command}", LogFileLevel.High, "BackOfficeInstaller", "BackOfficeInstall");
                    process.Start();
                    process.WaitForExit();
                    Log.Write($"Process ExitCode: {process.ExitCode}", LogFileLevel.High, "BackOfficeInstaller", "BackOfficeInstall");
                }
                catch (Exception ex)
                {
                    Log.Write($"Exception in BackOfficeInstall: {ex.Message}", LogFileLevel.VeryHigh, "BackOfficeInstaller", "BackOfficeInstall");
                    // Unlike the other steps, this catch rethrows. The outer catch then logs the
                    // exception a second time and returns false, so the caller still sees false.
                    throw;
                }

                try
                {
                    // The script's path is quoted, and the whole line is quoted again below for
                    // cmd /c, so a temp folder with spaces still works; /Y makes the deploy script
                    // apply its changes instead of only simulating them.
                    command = $@"""{CopiaPercorso}/iQuoteBackOffice.deploy.cmd"" /Y";
                    var startInfo = new ProcessStartInfo("cmd.exe", $@"/c ""{command}""") { WindowStyle = ProcessWindowStyle.Hidden, UseShellExecute = false, Verb = "runas" };
                    startInfo.CreateNoWindow = Program.HideInstallerWindow;
                    var process = new Process() { StartInfo = startInfo };
                    Log.Write($"Process Start: {command}", LogFileLevel.High, "BackOfficeInstaller", "BackOfficeInstall");
                    process.Start();
                    process.WaitForExit();
                    Log.Write($"Process ExitCode: {process.ExitCode}", LogFileLevel.High, "BackOfficeInstaller", "BackOfficeInstall");
                }
                catch (Exception ex)
                {
                    Log.Write($"Exception in BackOfficeInstall: {ex.Message}", LogFileLevel.VeryHigh, "BackOfficeInstaller", "BackOfficeInstall");
                    return false;
                }

                // The shortcut opens SitoAmministrazione and takes its icon from the install
                // folder that the deploy step has just filled.
                try
                {
                    // The all-users shortcut is made only for the Server type.
                    if (SetupOptions.TipoServer == (int)TipoServer.Server)
                        Utilities.CreateShortcutForAllUsers("iQuote Management Server", SetupOptions.SitoAmministrazione, Path.Combine(SetupOptions.PercorsoProgrammaBackoffice, "iQuoteWebClientIcona.ico"), "", "");
                }
                catch (Exception ex)
                {
                    Log.Write($"Exception in BackOfficeInstall: {ex.Message}", LogFileLevel.VeryHigh, "BackOfficeInstaller", "BackOfficeInstall");
                    return false;
                }

                try
                {
                    // The vendor key is opened writable first and created only if it is missing.
                    // If CreateSubKey returns null, the method returns false. This "Path" value is
                    // what CheckBackOfficeInstallazione and UninstallBackOffice read back later.
                    using (var key = Registry.LocalMachine.OpenSubKey("Software\\Dranedex Consulting\\iQuoteBackoffice", true))
                        if (key != null)
                            key.SetValue("Path", SetupOptions.PercorsoProgrammaBackoffice, RegistryValueKind.String);
                        else
                            using (var key2 = Registry.LocalMachine.CreateSubKey("Software\\Dranedex Consulting\\iQuoteBackoffice"))
                                if (key2 != null)
                                    key2.SetValue("Path", SetupOptions.PercorsoProgrammaBackoffice, RegistryValueKind.String);
                                else
                                {
                                    Log.Write("Ending BackOfficeInstall", LogFileLevel.High, "BackOfficeInstaller", "BackOfficeInstall");
                                    return false;
                                }
                }
                catch (Exception ex)
                {
                    Log.Write($"Exception in BackOfficeInstall: {ex.Message}", LogFileLevel.VeryHigh, "BackOfficeInstaller", "BackOfficeInstall");
                    return false;
                }

                try
                {
                    // SelectedLibraryPath is stored on the parent vendor key. UninstallBackOffice
                    // reads it to find the data library when the user asks to delete saved files.
                    using (var key = Registry.LocalMachine.OpenSubKey("Software\\Dranedex Consulting", true))
                        if (key != null)
                            key.SetValue("SelectedLibraryPath", SetupOptions.LibraryPathRoot, RegistryValueKind.String);
                        else
                            using (var key2 = Registry.LocalMachine.CreateSubKey("Software\\Dranedex Consulting"))
                                if (key2 != null)
                                    key2.SetValue("SelectedLibraryPath", SetupOptions.LibraryPathRoot, RegistryValueKind.String);
                                else
                                {
                                    Log.Write("Ending BackOfficeInstall", LogFileLevel.High, "BackOfficeInstaller", "BackOfficeInstall");
                                    return false;
                                }
                }
                catch (Exception ex)
                {
                    Log.Write($"Exception in BackOfficeInstall: {ex.Message}", LogFileLevel.VeryHigh, "BackOfficeInstaller", "BackOfficeInstall");
                    return false;
                }

                try
                {
                    // This uses the same open-or-create pattern as the previous step. It stores
                    // the program root under SelectedPercorsoProgramma on the parent vendor key.
                    using (var key = Registry.LocalMachine.OpenSubKey("Software\\Dranedex Consulting", true))
                        if (key != null)
                            key.SetValue("SelectedPercorsoProgramma", SetupOptions.PercorsoProgrammaRoot, RegistryValueKind.String);
                        else
                            using (var key2 = Registry.LocalMachine.CreateSubKey("Software\\Dranedex Consulting"))
                                if (key2 != null)
                                    key2.SetValue("SelectedPercorsoProgramma", SetupOptions.PercorsoProgrammaRoot, RegistryValueKind.String);
                                else
                                {
                                    Log.Write("Ending BackOfficeInstall", LogFileLevel.High, "BackOfficeInstaller", "BackOfficeInstall");
                                    return false;
                                }
                }
                catch (Exception ex)
                {
                    Log.Write($"Exception in BackOfficeInstall: {ex.Message}", LogFileLevel.VeryHigh, "BackOfficeInstaller", "BackOfficeInstall");
                    return false;
                }

                try
                {
                    // iisreset restarts the IIS services after the application has been added and
                    // deployed.
                    command = "iisreset";
                    var startInfo = new ProcessStartInfo("cmd.exe", "/c " + command) { WindowStyle = ProcessWindowStyle.Hidden, UseShellExecute = false, Verb = "runas" };
                    startInfo.CreateNoWindow = Program.HideInstallerWindow;
                    var process = new Process() { StartInfo = startInfo };
                    Log.Write($"Process Start: {command}", LogFileLevel.High, "BackOfficeInstaller", "BackOfficeInstall");
                    process.Start();
                    process.WaitForExit();
                    Log.Write($"Process ExitCode: {process.ExitCode}", LogFileLevel.High, "BackOfficeInstaller", "BackOfficeInstall");
                }
                catch (Exception ex)
                {
                    Log.Write($"Exception in BackOfficeInstall: {ex.Message}", LogFileLevel.VeryHigh, "BackOfficeInstaller", "BackOfficeInstall");
                    return false;
                }

                // Adding the app-pool user is the last step, after the IIS restart. Its false
                // result fails the whole install.
                if (!SQLInstaller.AddAppPoolUser())
                {
                    Log.Write("Ending BackOfficeInstall", LogFileLevel.High, "BackOfficeInstaller", "BackOfficeInstall");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // This also catches exceptions from the PrepareForm step and the exception
                // rethrown by the appcmd step.
                Log.Write($"Exception in BackOfficeInstall: {ex.Message}", LogFileLevel.VeryHigh, "BackOfficeInstaller", "BackOfficeInstall");
                return false;
            }

            Log.Write("Ending BackOfficeInstall", LogFileLevel.High, "BackOfficeInstaller", "BackOfficeInstall");
            return true;
        }

        /// <summary>
        /// There are three cases: service missing (unpack, copy, install, set to auto start,
        /// start), service present but not running (start only), and service running (nothing to
        /// do). All end with true unless an exception or a failed unpack returns false.
        /// </summary>
        public static bool ServiceInstall()
        {
            Log.Write("Starting ServiceInstall", LogFileLevel.High, "BackOfficeInstaller", "ServiceInstall");

            // The lookup compares DisplayName with an exact, case-sensitive Equals. FirstOrDefault
            // gives null when no service matches, which selects the full install branch.
            var service = ServiceController.GetServices().FirstOrDefault(a => a.DisplayName.Equals("iQuoteService"));

            if (service == null)
            {
                try
                {
                    var pf = new PrepareForm(new List<string> { "Setup_iQuoteService.iqz" }, true);
                    pf.StartPosition = FormStartPosition.CenterParent;
                    pf.ShowDialog();
                    var rc = pf.ReturnCode;
                    pf.Dispose();
                    if (rc != ReturnCode.Ok)
                    {
                        Log.Write($"GetNecessaryData of Setup_iQuoteService.iqz Error: Return Code {rc}", LogFileLevel.VeryHigh, "Program", "Main");
                        Application.DoEvents();
                        return false;
                    }

                    // An existing install folder is deleted as a whole before copying, so files
                    // from an earlier install do not survive.
                    var installDir = SetupOptions.PercorsoProgrammaService;

                    if (Directory.Exists(installDir))
                        Directory.Delete(installDir, true);

                    // The service files are copied from Setup\iQuoteService in the temp folder
                    // into the install folder.
                    Utilities.CopyFolder(Path.Combine(Program.TempFolder, "Setup", "iQuoteService"), installDir);

                    // Path.GetDirectoryName of the system directory gives the Windows folder. For
                    // example, C:\Windows\System32 becomes C:\Windows, so InstallUtil is taken
                    // from C:\Windows\Microsoft.NET\Framework\v4.0.30319.
                    var startInfo = new ProcessStartInfo
                    {
                        WindowStyle = ProcessWindowStyle.Hidden,
                        FileName = Path.GetFullPath(Environment.SystemDirectory) + "\\cmd.exe",
                        Arguments = $@"/c {Path.GetDirectoryName(Environment.SystemDirectory)}\Microsoft.NET\Framework\v4.0.30319\InstallUtil ""{installDir}\LaunchingService.exe""",
                        Verb = "runas",
                        UseShellExecute = true
                    };
                    startInfo.CreateNoWindow = Program.HideInstallerWindow;
                    var process = new Process() { StartInfo = startInfo };
                    Log.Write($@"Process Start: /c {Path.GetDirectoryName(Environment.SystemDirectory)}\Microsoft.NET\Framework\v4.0.30319\InstallUtil ""{Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)}\Apice Consulting\Service\LaunchingService.exe""", LogFileLevel.High, "BackOfficeInstaller", "ServiceInstall");
                    process.Start();
                    process.WaitForExit();
                    Log.Write($"Process ExitCode: {process.ExitCode}", LogFileLevel.High, "BackOfficeInstaller", "ServiceInstall");

                    // The start type is set and the service is started only when InstallUtil exits
                    // with 0. Any other exit code skips both and falls through to return true.
                    if (process.ExitCode == 0)
                    {
                        try
                        {
                            // sc requires the space after "start=", and the auto start type makes
                            // the service start with Windows.
                            startInfo = new ProcessStartInfo
                            {
                                WindowStyle = ProcessWindowStyle.Hidden,
                                FileName = Path.GetFullPath(Environment.SystemDirectory) + "\\cmd.exe",
                                Arguments = "/c sc config LaunchingService start= auto",
                                Verb = "runas",
                                UseShellExecute = false
                            };
                            startInfo.CreateNoWindow = Program.HideInstallerWindow;
                            process = new Process() { StartInfo = startInfo };
                            Log.Write("Process Start: /c sc config LaunchingService start=auto", LogFileLevel.High, "BackOfficeInstaller", "ServiceInstall");
                            process.Start();
                            process.WaitForExit();
                            Log.Write($"Process ExitCode: {process.ExitCode}", LogFileLevel.High, "BackOfficeInstaller", "ServiceInstall");

                            // net start is given the service's display name, which net start
                            // accepts as well as the service name.
                            startInfo = new ProcessStartInfo
                            {
                                WindowStyle = ProcessWindowStyle.Hidden,
                                FileName = Path.GetFullPath(Environment.SystemDirectory) + "\\cmd.exe",
                                Arguments = $@"/c {Path.GetFullPath(Environment.SystemDirectory)}\net start ""iQuoteService""",
                                Verb = "runas",
                                UseShellExecute = true
                            };

                            startInfo.CreateNoWindow = Program.HideInstallerWindow;
                            process = new Process() { StartInfo = startInfo };
                            Log.Write($@"Process Start: /c {Path.GetFullPath(Environment.SystemDirectory)}\net start ""iQuoteService""", LogFileLevel.High, "BackOfficeInstaller", "ServiceInstall");
                            process.Start();
                            process.WaitForExit();
                            Log.Write($"Process ExitCode: {process.ExitCode}", LogFileLevel.High, "BackOfficeInstaller", "ServiceInstall");
                        }
                        catch (Exception ex)
                        {
                            Log.Write($"Exception in ServiceInstall: {ex.Message}", LogFileLevel.High, "BackOfficeInstaller", "ServiceInstall");
                            return false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Write($"Exception in ServiceInstall: {ex.Message}", LogFileLevel.High, "BackOfficeInstaller", "ServiceInstall");
                    return false;
                }
            }
            else if (service.Status != ServiceControllerStatus.Running)
            {

                try
                {
                    var startInfo = new ProcessStartInfo
                    {
                        FileName = Path.GetFullPath(Environment.SystemDirectory) + "\\cmd.exe",
                        Arguments = $@"/c {Path.GetFullPath(Environment.SystemDirectory)}\net start ""iQuoteService""",
                        Verb = "runas",
                        UseShellExecute = true
                    };
                    startInfo.CreateNoWindow = Program.HideInstallerWindow;
                    var process = new Process() { StartInfo = startInfo };
                    Log.Write($@"Process Start: /c {Path.GetFullPath(Environment.SystemDirectory)}\net start ""iQuoteService""", LogFileLevel.High, "BackOfficeInstaller", "ServiceInstall");
                    process.Start();
                    process.WaitForExit();
                    Log.Write($"Process ExitCode: {process.ExitCode}", LogFileLevel.High, "BackOfficeInstaller", "ServiceInstall");
                }
                catch (Exception ex)
                {
                    Log.Write($"Exception in ServiceInstall: {ex.Message}", LogFileLevel.High, "BackOfficeInstaller", "ServiceInstall");
                    return false;
                }
            }

            Log.Write("Ending ServiceInstall", LogFileLevel.High, "BackOfficeInstaller", "ServiceInstall");
            return true;
        }

        /// <summary>
        /// Returns true only when three things hold: the back-office key exists, its "Path" value
        /// is set, and the back-office DLL is in that path's bin folder. For example, Path C:\App
        /// is checked as C:\App\bin\&lt;dll&gt;. Any missing piece gives false.
        /// </summary>
        public static bool CheckBackOfficeInstallazione()
        {
            Log.Write($"Starting CheckBackOfficeInstallazione", LogFileLevel.Normal, "BackOfficeInstaller", "CheckBackOfficeInstallazione");
            using (var key = Registry.LocalMachine.OpenSubKey("Software\\Dranedex Consulting\\iQuoteBackoffice"))
            {
                if (key != null)
                {
                    var percorsoPath = key.GetValue("Path");
                    if (percorsoPath != null && File.Exists(Path.Combine(percorsoPath.ToString(), "bin", "iQuoteBackoffice.dll")))
                    {
                        Log.Write($"Ending CheckBackOfficeInstallazione", LogFileLevel.Normal, "BackOfficeInstaller", "CheckBackOfficeInstallazione");
                        return true;
                    }
                }
            }
            Log.Write($"Ending CheckBackOfficeInstallazione", LogFileLevel.Normal, "BackOfficeInstaller", "CheckBackOfficeInstallazione");
            return false;
        }

        /// <summary>
        /// Asks whether saved data should also be deleted, then reads the install path and library
        /// path from the registry. Removal runs only when an install path was found. Nothing here
        /// catches exceptions, so a failing delete or parse propagates to the caller.
        /// </summary>
        public static void UninstallBackOffice()
        {
            Log.Write("Starting UninstallBackOffice", LogFileLevel.High, "BackOfficeInstaller", "UninstallBackOffice");

            var percorso = "";
            var percorsoLibrary = "";
            bool deleteLocalServer = false;
            // The Yes answer takes effect only later, when an install path is found and the Server
            // data folder exists under the library path.
            if (MessageBox.Show("Elimnare anche i file salvati?", "BackOffice uninstall", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                deleteLocalServer = true;
            using (var key = Registry.LocalMachine.OpenSubKey("Software\\Dranedex Consulting\\iQuoteBackoffice"))
            {
                if (key != null)
                {
                    var percorsoPath = key.GetValue("Path");
                    if (percorsoPath != null)
                        percorso = percorsoPath.ToString();
                }
            }

            using (var key = Registry.LocalMachine.OpenSubKey("Software\\Dranedex Consulting"))
            {
                if (key != null)
                {
                    var percorsoLibraryPath = key.GetValue("SelectedLibraryPath");
                    if (percorsoLibraryPath != null)
                        percorsoLibrary = percorsoLibraryPath.ToString();
                }
            }

            // When no "Path" value was found, nothing is removed at all, not even the service or
            // the shortcut.
            if (percorso != "")
            {
                Utilities.DeleteRegistryKey("iQuoteBackOffice");

                // Guid.Parse throws a FormatException if Program.UninstallerBackoffice is not a
                // GUID. That would stop the uninstall before any folder is deleted.
                Utilities.DeleteUnistallRegistryKey(Guid.Parse(Program.UninstallerBackoffice));
                Utilities.DeleteShortcutForAllUsers("iQuote Management Server");
                // The install folder is deleted before the service is uninstalled.
                // UninstallService only uses the string to find the parent folder, so the deleted
                // folder is not needed.
                Directory.Delete(percorso, true);
                UninstallService(percorso);
                if (Directory.GetFiles(Path.GetDirectoryName(percorso), "*.*", SearchOption.AllDirectories).Where(a => !a.Contains("Uninstall")).Count() == 0)
                {
                    Directory.Delete(Path.GetDirectoryName(percorso), true);
                }
                // This deletes the Server data folder under the library root. The library root
                // itself is removed only if no files remain anywhere beneath it.
                if (deleteLocalServer && Directory.Exists(Path.Combine(percorsoLibrary, "iQuote", "Server")))
                {
                    Directory.Delete(Path.Combine(percorsoLibrary, "iQuote", "Server"), true);
                    if (Directory.GetFiles(percorsoLibrary, "*.*", SearchOption.AllDirectories).Count() == 0)
                        Directory.Delete(percorsoLibrary, true);
                }
            }
            Log.Write("Ending UninstallBackOffice", LogFileLevel.High, "BackOfficeInstaller", "UninstallBackOffice");
        }

        /// <summary>
        /// Expects the service in an iQuoteService folder beside the back-office folder; its exit
        /// code is not checked, and the folder is deleted regardless when it is there.
        /// </summary>
        private static void UninstallService(string percorso)
        {
            // The service folder is a sibling of the install folder. For example, C:\P\BackOffice
            // maps to C:\P\iQuoteService.
            var percorsoService = Path.Combine(Path.GetDirectoryName(percorso), "iQuoteService");
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = Path.GetFullPath(Environment.SystemDirectory) + "\\cmd.exe",
                Arguments = $@"/c {Path.GetDirectoryName(Environment.SystemDirectory)}\Microsoft.NET\Framework\v4.0.30319\InstallUtil -u ""{percorsoService}\LaunchingService.exe""",
                Verb = "runas",
                UseShellExecute = true,

            };
            startInfo.CreateNoWindow = Program.HideInstallerWindow;
            var process = new Process() { StartInfo = startInfo };
            process.Start();
            process.WaitForExit();
            // The Exists check avoids the DirectoryNotFoundException that Directory.Delete throws
            // when the folder is missing.
            if (Directory.Exists(percorsoService))
                Directory.Delete(percorsoService, true);
        }
    }
}
