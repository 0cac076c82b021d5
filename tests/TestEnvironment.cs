using iQuoteSetup.Models;
using Microsoft.Win32;
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace iQuoteSetup.Tests
{
    /// <summary>
    /// Points the setup's state at the test run folder that `bash run.sh test` prepares (the folder
    /// of its registry, seeded with Windows 10, AutoCAD 2024 and Revit 2025; the stand-in package
    /// server on port 2122), as Program.Main does from the settings, and works in that folder.
    /// </summary>
    static class TestEnvironment
    {
        public static string Root => Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));

        public static void Prepare()
        {
            Directory.SetCurrentDirectory(Root);
            Program.TempFolder = Path.Combine(Root, "temp");
            Program.localIqzPath = Path.Combine(Root, "Packages");
            Program.RemoteDataPath = "ftp://127.0.0.1:2122/";
            Program.UseFtpPassiveMode = true;
            Program.ServerProxy = new ServerProxy();
            Program.SkipIISInstallation = true;
            Program.SkipSQLInstallation = true;
            SetupOptions.SelectedPercorsoProgramma = Path.Combine(Root, "programs");
            SetupOptions.SelectedLibraryPath = Path.Combine(Root, "data");
            Preferenze.Preferenze.AppLocalPath = Path.Combine(Root, "local");
            SetupOptions.PercorsoCadTemplatePath = "";
            SetupOptions.installBackoffice = SetupOptions.installWin = SetupOptions.installCad = false;
            SetupOptions.installRevit = SetupOptions.installLiveupdate = false;
            Directory.CreateDirectory(Program.TempFolder);
        }

        public static RegistryKey Uninstall(string guid) =>
            Registry.LocalMachine.OpenSubKey($@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{{{guid}}}");
    }
}
