/*
 * Collects the HKLM and file-system helpers the installers call: a pending-reboot probe, an
 * uninstall entry keyed by a GUID in braces, removal of a product's settings subtree, recursive
 * folder copy, and an all-users desktop shortcut. Every registry write goes to HKLM, so callers
 * need administrator rights. The delete helpers do nothing when their key or file is absent. This
 * lets an uninstall run against a system where only some components were installed.
 */
using iQuoteSetup.Enums;
using IWshRuntimeLibrary;
using Microsoft.Win32;
using System;
using System.IO;

namespace iQuoteSetup.Installers
{
    /// <summary>
    /// Registry, uninstall entry, shortcut and folder helpers shared by the installers.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Relative to HKLM. CreateUninstaller and DeleteUnistallRegistryKey both name the child
        /// key as the GUID in braces, so they always address the same entry.
        /// </summary>
        private const string UNINSTALL_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        /// <summary>
        /// DeleteRegistryKey removes only children of this key, never the key itself.
        /// </summary>
        private const string DRANEDEX_KEY = @"Software\Dranedex Consulting";

        /// <summary>
        /// True when Windows has a reboot pending: a servicing or Windows Update marker key, or
        /// file renames queued for the next start.
        /// </summary>
        public static bool CheckReboot()
        {
            Log.Write("Starting CheckReboot", LogFileLevel.Normal, "Utilities", "CheckReboot");
            // Any single marker sets the result. For the two keys, existence alone counts and
            // their values are not read.
            bool pending = false;
            foreach (string marker in new[] {
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\Component Based Servicing\RebootPending",
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate\Auto Update\RebootRequired" })
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(marker))
                    pending |= key != null;
            }
            // For this key, the presence of the value decides, not the key; the ?. covers a
            // missing key.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Session Manager"))
                pending |= key?.GetValue("PendingFileRenameOperations") != null;

            Log.Write($"Ending CheckReboot: {pending}", LogFileLevel.Normal, "Utilities", "CheckReboot");
            return pending;
        }

        /// <summary>
        /// Writes the entry that Programs and Features lists for a component.
        /// </summary>
        public static void CreateUninstaller(Guid guid, string displayName, string displayVersion, string publisher, string uninstallString)
        {
            Log.Write($"Starting CreateUninstaller: {displayName}", LogFileLevel.High, "Utilities", "CreateUninstaller");
            // In the interpolated string, doubled braces are literal, so the key name is the GUID
            // in its default hyphenated form inside braces. CreateSubKey also opens an existing
            // entry, so a reinstall overwrites the four values.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey($@"{UNINSTALL_KEY}\{{{guid}}}"))
            {
                key.SetValue("DisplayName", displayName, RegistryValueKind.String);
                key.SetValue("DisplayVersion", displayVersion, RegistryValueKind.String);
                key.SetValue("Publisher", publisher, RegistryValueKind.String);
                key.SetValue("UninstallString", uninstallString, RegistryValueKind.String);
            }
        }

        public static void DeleteUnistallRegistryKey(Guid guid)
        {
            Log.Write($"Starting DeleteUnistallRegistryKey: {guid}", LogFileLevel.High, "Utilities", "DeleteUnistallRegistryKey");
            // The key is opened writable because DeleteSubKeyTree needs write access. false keeps
            // it from throwing on a missing entry, and ?. covers a missing Uninstall key.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(UNINSTALL_KEY, true))
                key?.DeleteSubKeyTree($"{{{guid}}}", false);
        }

        /// <summary>
        /// Deletes a subkey of HKLM\Software\Dranedex Consulting with everything under it.
        /// </summary>
        public static void DeleteRegistryKey(string subKey)
        {
            Log.Write($"Starting DeleteRegistryKey: {subKey}", LogFileLevel.High, "Utilities", "DeleteRegistryKey");
            // Same pattern: a missing parent key or child key is ignored.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(DRANEDEX_KEY, true))
                key?.DeleteSubKeyTree(subKey, false);
        }

        /// <summary>
        /// Copies the whole tree, creating the target folders and overwriting files already there.
        /// </summary>
        public static void CopyFolder(string source, string target)
        {
            // The target is created first so the file copies have a folder. Files already in the
            // target but absent from the source are left there.
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
                System.IO.File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            // Recurses once per subfolder under the same name, so the whole tree is mirrored depth
            // first.
            foreach (string folder in Directory.GetDirectories(source))
                CopyFolder(folder, Path.Combine(target, Path.GetFileName(folder)));
        }

        private static string ShortcutPath(string name)
        {
            // Creation and deletion both build the path here, so the two always agree on the .lnk
            // location.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory), name + ".lnk");
        }

        public static void CreateShortcutForAllUsers(string name, string target, string icon, string arguments, string description)
        {
            Log.Write($"Starting CreateShortcutForAllUsers: {name}", LogFileLevel.High, "Utilities", "CreateShortcutForAllUsers");
            // The WSH shortcut object is built in memory; nothing reaches the disk until Save.
            IWshShortcut shortcut = (IWshShortcut)new WshShell().CreateShortcut(ShortcutPath(name));
            shortcut.TargetPath = target;
            shortcut.IconLocation = icon;
            shortcut.Arguments = arguments;
            shortcut.Description = description;
            shortcut.Save();
        }

        public static void DeleteShortcutForAllUsers(string name)
        {
            Log.Write($"Starting DeleteShortcutForAllUsers: {name}", LogFileLevel.High, "Utilities", "DeleteShortcutForAllUsers");
            // File.Delete does not throw when the shortcut is already gone.
            System.IO.File.Delete(ShortcutPath(name));
        }
    }
}
