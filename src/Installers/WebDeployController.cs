/*
 * Fetches the Web Deploy package through PrepareForm, picks the MSI that matches the x64 flag from
 * the unpacked Third Parts folder, and runs it quietly through msiexec. The method blocks until
 * msiexec ends. Success means exit code 0 from the cmd.exe wrapper, which passes on the exit code
 * of the command it runs. Every failure, including an exception, returns false instead of
 * throwing.
 */
using iQuoteSetup.Enums;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace iQuoteSetup.Installers
{
    /// <summary>
    /// Installs Microsoft Web Deploy from its package, which the back office deploy script needs.
    /// </summary>
    public static class WebDeployController
    {
        /// <summary>
        /// Unpacks Third Parts_WebDeploy.iqz and runs the 64- or 32-bit installer silently through
        /// msiexec; says whether msiexec succeeded.
        /// </summary>
        public static bool InstallWebDeploy(bool x64)
        {
            Log.Write("Starting InstallWebDeploy", LogFileLevel.High, "WebDeployController", "InstallWebDeploy");
            try
            {
                // One package with unzip true, so the MSI files are unpacked under
                // Program.TempFolder before the path below is built.
                PrepareForm pf = new PrepareForm(new List<string> { "Third Parts_WebDeploy.iqz" }, true);
                pf.StartPosition = FormStartPosition.CenterParent;
                pf.ShowDialog();
                ReturnCode rc = pf.ReturnCode;
                pf.Dispose();
                if (rc != ReturnCode.Ok)
                {
                    Log.Write($"GetNecessaryData of Third Parts_WebDeploy.iqz Error: Return Code {rc}", LogFileLevel.VeryHigh, "Program", "Main");
                    Application.DoEvents();
                    return false;
                }

                // For example, x64 true gives TempFolder\Third Parts\WebDeploy_amd64_en-US.msi.
                string msi = Path.Combine(Program.TempFolder, "Third Parts", x64 ? "WebDeploy_amd64_en-US.msi" : "WebDeploy_x86_en-US.msi");
                // /i installs, /qn hides all msiexec UI and /norestart stops msiexec from
                // rebooting. The path is quoted because Third Parts contains a space.
                string command = $"msiexec /i \"{msi}\" /qn /norestart";
                var startInfo = new ProcessStartInfo("cmd.exe", "/c " + command) { WindowStyle = ProcessWindowStyle.Hidden, UseShellExecute = false, Verb = "runas" };
                // With UseShellExecute false, CreateNoWindow controls whether the cmd console
                // appears, so Program.HideInstallerWindow decides.
                startInfo.CreateNoWindow = Program.HideInstallerWindow;
                using (var process = new Process() { StartInfo = startInfo })
                {
                    Log.Write($"Process Start: {command}", LogFileLevel.High, "WebDeployController", "InstallWebDeploy");
                    process.Start();
                    // There is no timeout, so setup waits for as long as the MSI runs.
                    process.WaitForExit();
                    Log.Write($"Process ExitCode: {process.ExitCode}", LogFileLevel.High, "WebDeployController", "InstallWebDeploy");
                    return process.ExitCode == 0;
                }
            }
            catch (Exception ex)
            {
                Log.Write($"Exception in InstallWebDeploy: {ex.Message}", LogFileLevel.VeryHigh, "WebDeployController", "InstallWebDeploy");
                return false;
            }
        }
    }
}
