/*
 * Installs, detects and removes the iQuoteWin client, using the registry value Path under
 * REGISTRY_KEY as the only record of where it lives. InstallaIQuoteWin fetches and unpacks the
 * package through PrepareForm, copies the unpacked tree into the program folder and writes that
 * value last. CheckClientInstallazione and UninstallClient both read the value back through
 * RegisteredPath. A client copied to disk without the final registry write therefore counts as not
 * installed, and UninstallClient leaves it alone.
 */
using iQuoteSetup.Enums;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace iQuoteSetup.Installers
{
    /// <summary>
    /// Installs, checks and removes the iQuoteWin client.
    /// </summary>
    public static class IQuoteWinInstaller
    {
        /// <summary>
        /// Relative to HKLM. Its last segment is the subkey name that UninstallClient passes to
        /// Utilities.DeleteRegistryKey, so the two must change together.
        /// </summary>
        private const string REGISTRY_KEY = "Software\\Dranedex Consulting\\iQuoteWin";

        /// <summary>
        /// Unpacks the client, replaces any previous copy, adds an all-users shortcut and records
        /// its path in HKLM. The steps stop at the first failure, and earlier steps are not undone.
        /// </summary>
        public static bool InstallaIQuoteWin()
        {
            Log.Write("Starting InstallaIQuoteWin", LogFileLevel.High, "IQuoteWinInstaller", "InstallaIQuoteWin");
            try
            {
                // The list holds only this package and unzip is true, so the dialog refreshes the
                // package from the server if needed and unpacks it under Program.TempFolder. That
                // is where the copy step below expects Setup\iQuoteWin. ShowDialog blocks until
                // the form closes itself.
                PrepareForm pf = new PrepareForm(new List<string>() { "Setup_iQuoteWin.iqz" }, true);
                pf.StartPosition = FormStartPosition.CenterParent;
                pf.ShowDialog();
                ReturnCode code = pf.ReturnCode;
                pf.Dispose();
                // Any code other than Ok, including Undefined, returns before anything is written
                // to the program folders.
                if (code != ReturnCode.Ok)
                {
                    Log.Write($"GetNecessaryData of Setup_iQuoteWin.iqz Error: Return Code {code}", LogFileLevel.VeryHigh, "Program", "Main");
                    Application.DoEvents();
                    return false;
                }

                // The client folder is deleted and copied again in full, so files from an earlier
                // install do not survive into the new one.
                Directory.CreateDirectory(SetupOptions.PercorsoProgrammaRoot);
                DirectoryInfo win = new DirectoryInfo(SetupOptions.PercorsoProgrammaWin);
                if (win.Exists)
                {
                    win.Delete(true);
                }
                // CopyFolder creates win.FullName again, because the folder may have just been
                // deleted.
                Utilities.CopyFolder(Path.Combine(Program.TempFolder, "Setup", "iQuoteWin"), win.FullName);

                string exe = Path.Combine(win.FullName, "iQuoteWin.exe");
                // The exe also serves as the icon source; arguments and description stay empty.
                Utilities.CreateShortcutForAllUsers("iQuoteWin", exe, exe, "", "");

                // The registry value is written after the copy and the shortcut, so it exists only
                // when both succeeded.
                using (RegistryKey rk = Registry.LocalMachine.CreateSubKey(REGISTRY_KEY))
                {
                    rk.SetValue("Path", SetupOptions.PercorsoProgrammaWin, RegistryValueKind.String);
                }
            }
            catch (Exception excp)
            {
                Log.Write($"Exception in InstallaIQuoteWin: {excp.Message}", LogFileLevel.VeryHigh, "IQuoteWinInstaller", "InstallaIQuoteWin");
                return false;
            }
            Log.Write("Ending InstallaIQuoteWin", LogFileLevel.High, "IQuoteWinInstaller", "InstallaIQuoteWin");
            return true;
        }

        /// <summary>
        /// Returns an empty string when either the key or its Path value is missing, so callers
        /// test for that rather than for null.
        /// </summary>
        private static string RegisteredPath()
        {
            using (RegistryKey rkconfig = Registry.LocalMachine.OpenSubKey(REGISTRY_KEY))
            {
                return rkconfig?.GetValue("Path")?.ToString() ?? "";
            }
        }

        /// <summary>
        /// Installed when the registered Path holds iQuoteWin.exe.
        /// </summary>
        public static bool CheckClientInstallazione()
        {
            Log.Write("Starting CheckClientInstallazione", LogFileLevel.Normal, "IQuoteWinInstaller", "CheckClientInstallazione");
            string path = RegisteredPath();
            // Both checks must pass. For example, a registered path whose folder was deleted by
            // hand gives false.
            bool installed = path != "" && File.Exists(Path.Combine(path, "iQuoteWin.exe"));
            Log.Write($"Ending CheckClientInstallazione: {installed}", LogFileLevel.Normal, "IQuoteWinInstaller", "CheckClientInstallazione");
            return installed;
        }

        /// <summary>
        /// Does nothing unless a Path was registered. After deleting the client folder, it removes
        /// the parent folder when no file but the uninstaller is left in it.
        /// </summary>
        public static void UninstallClient()
        {
            Log.Write("Starting UninstallClient", LogFileLevel.High, "IQuoteWinInstaller", "UninstallClient");
            string path = RegisteredPath();
            if (path != "")
            {
                // The registry record, uninstall entry and shortcut go before the files. Once the
                // first of these is deleted, RegisteredPath returns an empty string, so a second
                // call does nothing.
                Utilities.DeleteRegistryKey("iQuoteWin");
                Utilities.DeleteUnistallRegistryKey(Guid.Parse(Program.UninstallerClient));
                Utilities.DeleteShortcutForAllUsers("iQuoteWin");

                // path was read before the key was deleted, so it still names the client folder.
                Directory.Delete(path, true);
                if (Directory.GetFiles(Path.GetDirectoryName(path), "*.*", SearchOption.AllDirectories).Where(a => !a.Contains("Uninstall")).Count() == 0)
                {
                    Directory.Delete(Path.GetDirectoryName(path), true);
                }
            }
            Log.Write("Ending UninstallClient", LogFileLevel.High, "IQuoteWinInstaller", "UninstallClient");
        }
    }
}
