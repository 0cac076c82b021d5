using iQuoteSetup.Enums;
using Microsoft.Win32;
using System;
using System.ComponentModel;

namespace iQuoteSetup
{
    /// <summary>
    /// Checks on the system the setup runs on, and access to the forms' own resources.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Reads the Windows version from the registry, sets the matching SetupOptions.IsWin* flag
        /// and says whether setup may go on: Windows 7, 8, 10 and 11 may, anything else may not.
        /// Windows 10 and 11 share major version 10 and are told apart by the build number.
        /// </summary>
        public static bool IsValidOperatingSystem()
        {
            Log.Write("Starting IsValidOperatingSystem", LogFileLevel.Normal, "Helper", "IsValidOperatingSystem");
            SetupOptions.IsWin7 = SetupOptions.IsWin8 = SetupOptions.IsWin10 = SetupOptions.IsWin11 = false;

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
            {
                if (key != null)
                {
                    object major = key.GetValue("CurrentMajorVersionNumber");
                    int.TryParse(key.GetValue("CurrentBuildNumber")?.ToString(), out int build);
                    string version = key.GetValue("CurrentVersion")?.ToString();

                    if (major != null && Convert.ToInt32(major) == 10)
                    {
                        SetupOptions.IsWin11 = build >= 22000;
                        SetupOptions.IsWin10 = build < 22000;
                    }
                    else if (version == "6.2" || version == "6.3")
                    {
                        SetupOptions.IsWin8 = true;
                    }
                    else if (version == "6.1")
                    {
                        SetupOptions.IsWin7 = true;
                    }
                    Log.Write($"Windows {version} major {major} build {build}", LogFileLevel.Normal, "Helper", "IsValidOperatingSystem");
                }
            }

            Log.Write("Ending IsValidOperatingSystem", LogFileLevel.Normal, "Helper", "IsValidOperatingSystem");
            return SetupOptions.IsWin7 || SetupOptions.IsWin8 || SetupOptions.IsWin10 || SetupOptions.IsWin11;
        }

        /// <summary>
        /// Gives the named string from the resources of the given form or control.
        /// </summary>
        public static string GetStringFromResource(string name, Type type)
        {
            return new ComponentResourceManager(type).GetString(name);
        }
    }
}
