/*
 * Checks the Windows helpers the installers rely on against the seeded registry and file system:
 * the operating-system check with the IsWin10 and IsWin11 flags it sets, the pending-reboot check,
 * folder rights, uninstall entries and folder copying. Tests that change shared registry keys put
 * them back in finally blocks, so a failed assertion leaves nothing altered for the next test.
 */
using iQuoteSetup.Installers;
using Microsoft.Win32;
using System;
using System.IO;
using Xunit;

namespace iQuoteSetup.Tests
{
    /// <summary>
    /// The start's checks (OS, pending reboot, folder rights) and the Windows helpers the installers
    /// rest on.
    /// </summary>
    public class WindowsLayerTests
    {
        /// <summary>
        /// The key whose build and version values the operating-system check reads.
        /// </summary>
        const string CurrentVersion = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        public WindowsLayerTests() => TestEnvironment.Prepare();

        [Fact]
        public void OperatingSystemCheckTellsWindowsVersions()
        {
            // As seeded, the check passes and reports Windows 10, not 11.
            Assert.True(Helper.IsValidOperatingSystem());
            Assert.True(SetupOptions.IsWin10);
            Assert.False(SetupOptions.IsWin11);

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CurrentVersion, true))
            {
                object build = key.GetValue("CurrentBuildNumber");
                try
                {
                    // With this build number the same check reports Windows 11 and clears IsWin10,
                    // so the flags follow each call.
                    key.SetValue("CurrentBuildNumber", "22631");
                    Assert.True(Helper.IsValidOperatingSystem());
                    Assert.True(SetupOptions.IsWin11 && !SetupOptions.IsWin10);

                    // Windows Vista: no major version number, CurrentVersion 6.0.
                    key.DeleteValue("CurrentMajorVersionNumber");
                    key.SetValue("CurrentVersion", "6.0");
                    Assert.False(Helper.IsValidOperatingSystem());
                }
                finally
                {
                    // The build is put back as read, and the other two values are reset to major
                    // version 10 and CurrentVersion 6.3, so even a failure inside try leaves
                    // Windows 10.
                    key.SetValue("CurrentBuildNumber", build);
                    key.SetValue("CurrentMajorVersionNumber", 10, RegistryValueKind.DWord);
                    key.SetValue("CurrentVersion", "6.3");
                }
            }
        }

        [Fact]
        public void PendingRebootMarkerIsSeen()
        {
            const string marker = @"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate\Auto Update\RebootRequired";
            // An empty marker key is enough: absent it gives false, created with no values it
            // gives true.
            Assert.False(Utilities.CheckReboot());
            Registry.LocalMachine.CreateSubKey(marker).Dispose();
            try
            {
                Assert.True(Utilities.CheckReboot());
            }
            finally
            {
                // Removed in finally so a failed assertion cannot leave a pending reboot for other
                // tests.
                Registry.LocalMachine.DeleteSubKeyTree(marker);
            }
        }

        [Fact]
        public void FolderRightsAreGrantedOnlyOnAnExistingFolder()
        {
            string folder = Path.Combine(TestEnvironment.Root, "rights");
            Directory.CreateDirectory(folder);
            // Granting rights returns true on an existing folder and false, not an exception, on a
            // missing one.
            Assert.True(UsersAndRights.SetFolderRights(folder, true));
            Assert.False(UsersAndRights.SetFolderRights(Path.Combine(folder, "missing"), true));
        }

        [Fact]
        public void UninstallEntryIsWrittenAndDeleted()
        {
            // A fresh GUID keeps this entry apart from the program's own;
            // TestEnvironment.Uninstall opens it by the GUID's text.
            Guid guid = Guid.NewGuid();
            Utilities.CreateUninstaller(guid, "iQuote Test", "1.0", "Dranedex Consulting", "Uninstall.exe /UninstallTest");
            using (RegistryKey key = TestEnvironment.Uninstall(guid.ToString()))
            {
                Assert.Equal("iQuote Test", key.GetValue("DisplayName"));
                Assert.Equal("Uninstall.exe /UninstallTest", key.GetValue("UninstallString"));
            }
            Utilities.DeleteUnistallRegistryKey(guid);
            Assert.Null(TestEnvironment.Uninstall(guid.ToString()));
        }

        [Fact]
        public void CopyFolderOverwritesAnExistingTree()
        {
            string source = Path.Combine(TestEnvironment.Root, "copy-source");
            string target = Path.Combine(TestEnvironment.Root, "copy-target");
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.WriteAllText(Path.Combine(source, "a.txt"), "new");
            File.WriteAllText(Path.Combine(source, "sub", "b.txt"), "b");
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(target, "a.txt"), "old");
            File.WriteAllText(Path.Combine(target, "kept.txt"), "kept");

            // The copy merges: a file in both trees is overwritten, subfolders are created, and a
            // target file absent from the source is kept.
            Utilities.CopyFolder(source, target);

            Assert.Equal("new", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal("b", File.ReadAllText(Path.Combine(target, "sub", "b.txt")));
            Assert.True(File.Exists(Path.Combine(target, "kept.txt")));
        }
    }
}
