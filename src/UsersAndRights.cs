using iQuoteSetup.Enums;
using System;
using System.Diagnostics;

namespace iQuoteSetup
{
    /// <summary>
    /// Grants the local Users group full control of the setup's folders.
    /// </summary>
    public static class UsersAndRights
    {
        /// <summary>
        /// Runs icacls to grant the Users group (well-known SID S-1-5-32-545) full control of the
        /// folder, inherited by what it will hold; recursive also applies it to what it holds now.
        /// Says whether icacls succeeded.
        /// </summary>
        public static bool SetFolderRights(string path, bool recursive)
        {
            Log.Write($"Starting SetFolderRights: {path}", LogFileLevel.High, "UsersAndRights", "SetFolderRights");
            try
            {
                string arguments = $"\"{path}\" /grant *S-1-5-32-545:(OI)(CI)F" + (recursive ? " /T" : "");
                var startInfo = new ProcessStartInfo("icacls", arguments) { WindowStyle = ProcessWindowStyle.Hidden, UseShellExecute = false, CreateNoWindow = true };
                using (var process = Process.Start(startInfo))
                {
                    process.WaitForExit();
                    Log.Write($"Process ExitCode: {process.ExitCode}", LogFileLevel.High, "UsersAndRights", "SetFolderRights");
                    return process.ExitCode == 0;
                }
            }
            catch (Exception ex)
            {
                Log.Write($"Exception in SetFolderRights: {ex.Message}", LogFileLevel.VeryHigh, "UsersAndRights", "SetFolderRights");
                return false;
            }
        }
    }
}
