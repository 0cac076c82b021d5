/*
 * Enables the IIS features the web application needs through DISM, then sets the default app pool
 * to the .NET 4 runtime with appcmd. When Program.SkipIISInstallation is set, both steps are
 * skipped and the method reports success. Success requires DISM to exit with 0 or 3010 and appcmd
 * to exit with 0. An exception from either process returns false.
 */
using iQuoteSetup.Enums;
using System;
using System.Diagnostics;

namespace iQuoteSetup.Installers
{
    public static class IISController
    {
        /// <summary>
        /// This does not inspect the machine. It only returns the skip flag, so true means "skip
        /// the installation".
        /// </summary>
        private static bool CheckIIS()
        {
            Log.Write("Starting CheckIIS", LogFileLevel.Normal, "IISController", "CheckIIS");
            Log.Write("Ending InstallIIS", LogFileLevel.Normal, "IISController", "CheckIIS");
            return Program.SkipIISInstallation;
        }

        public static bool InstallIIS()
        {
            Log.Write("Starting InstallIIS", LogFileLevel.High, "IISController", "InstallIIS");
            if (CheckIIS())
            {
                Log.Write("Ending InstallIIS", LogFileLevel.High, "IISController", "InstallIIS");
                return true;
            }

            var command = "/Online /Enable-Feature ";
            // On Windows 10 or 11, /All makes DISM also enable the parent features of each named
            // feature. IIS-ASPNET45 is requested only on these versions.
            if (SetupOptions.IsWin10 || SetupOptions.IsWin11)
                command += "/All ";
            command += "/FeatureName:IIS-WebServerRole /FeatureName:IIS-WebServerManagementTools /FeatureName:IIS-ManagementConsole /FeatureName:IIS-WebServer /FeatureName:IIS-ApplicationDevelopment /FeatureName:IIS-NetFxExtensibility /FeatureName:IIS-ISAPIExtensions /FeatureName:IIS-ISAPIFilter /FeatureName:IIS-ASPNET ";
            if (SetupOptions.IsWin10 || SetupOptions.IsWin11)
                command += "/featurename:IIS-ASPNET45 ";
            command += "/FeatureName:IIS-CommonHttpFeatures /FeatureName:IIS-DefaultDocument /FeatureName:IIS-DirectoryBrowsing /FeatureName:IIS-HttpErrors /FeatureName:IIS-StaticContent /FeatureName:IIS-HealthAndDiagnostics /FeatureName:IIS-HttpLogging /FeatureName:IIS-Performance /FeatureName:IIS-HttpCompressionStatic /FeatureName:IIS-Security /FeatureName:IIS-RequestFiltering ";

            try
            {
                var system32Path = Environment.GetFolderPath(Environment.SpecialFolder.System);
                // DISM is started directly from system32 with the feature list as its arguments,
                // without going through cmd.exe.
                var startInfo = new ProcessStartInfo($@"{system32Path}\dism.exe", command) { WindowStyle = ProcessWindowStyle.Hidden, UseShellExecute = false, Verb = "runas" };
                startInfo.CreateNoWindow = Program.HideInstallerWindow;
                var process = new Process() { StartInfo = startInfo };
                Log.Write($"Process Start: {command}", LogFileLevel.High, "IISController", "InstallIIS");
                process.Start();
                process.WaitForExit();
                Log.Write($"Process ExitCode: {process.ExitCode}", LogFileLevel.High, "IISController", "InstallIIS");
                // The exit code is copied before Dispose, because the process object is not used
                // after it is released.
                int exitCode = process.ExitCode;
                process.Dispose();

                // The app-pool change runs only after DISM succeeds, with exit code 0 or 3010
                // (success, restart required); any other code returns false.
                if (exitCode == 0 || exitCode == 3010)
                {
                    // appcmd lives in the IIS folder under system32, which is not on the search
                    // path; a failing exit code returns false.
                    command = $@"{system32Path}\inetsrv\appcmd set apppool /apppool.name:DefaultAppPool /managedRuntimeVersion:v4.0";
                    startInfo = new ProcessStartInfo($@"{system32Path}\cmd.exe", "/c " + command);
                    startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    startInfo.UseShellExecute = false;
                    startInfo.Verb = "runas";
                    startInfo.CreateNoWindow = Program.HideInstallerWindow;
                    process = new Process() { StartInfo = startInfo };
                    Log.Write($"Process Start: {command}", LogFileLevel.High, "IISController", "InstallIIS");
                    process.Start();
                    process.WaitForExit();
                    Log.Write($"Process ExitCode: {process.ExitCode}", LogFileLevel.High, "IISController", "InstallIIS");
                    exitCode = process.ExitCode;
                    process.Dispose();
                    if (exitCode != 0)
                    {
                        Log.Write("Ending InstallIIS", LogFileLevel.High, "IISController", "InstallIIS");
                        return false;
                    }
                }
                else
                {
                    Log.Write("Ending InstallIIS", LogFileLevel.High, "IISController", "InstallIIS");
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.Write($"Exception in InstallIIS: {ex.Message}", LogFileLevel.VeryHigh, "IISController", "InstallIIS");
                return false;
            }
            Log.Write("Ending InstallIIS", LogFileLevel.High, "IISController", "InstallIIS");
            return true;
        }
    }
}
