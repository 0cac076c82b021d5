namespace iQuoteSetup.Properties
{
    /// <summary>
    /// The texts the setup shows.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("iQuoteSetup.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string TooManyCadSelected
        {
            get
            {
                return ResourceManager.GetString("TooManyCadSelected", Culture);
            }
        }

        internal static string Installing
        {
            get
            {
                return ResourceManager.GetString("Installing", Culture);
            }
        }

        internal static string InstallingServer
        {
            get
            {
                return ResourceManager.GetString("InstallingServer", Culture);
            }
        }

        internal static string InstallingClient
        {
            get
            {
                return ResourceManager.GetString("InstallingClient", Culture);
            }
        }

        internal static string InstallingCad
        {
            get
            {
                return ResourceManager.GetString("InstallingCad", Culture);
            }
        }

        internal static string InstallingRevit
        {
            get
            {
                return ResourceManager.GetString("InstallingRevit", Culture);
            }
        }

        internal static string InstallingLiveUpdate
        {
            get
            {
                return ResourceManager.GetString("InstallingLiveUpdate", Culture);
            }
        }

        internal static string InstallingUninstaller
        {
            get
            {
                return ResourceManager.GetString("InstallingUninstaller", Culture);
            }
        }

        internal static string ClearTempFolder
        {
            get
            {
                return ResourceManager.GetString("ClearTempFolder", Culture);
            }
        }

        internal static string InstallingIIS
        {
            get
            {
                return ResourceManager.GetString("InstallingIIS", Culture);
            }
        }

        internal static string InstallingWebDeploy
        {
            get
            {
                return ResourceManager.GetString("InstallingWebDeploy", Culture);
            }
        }

        internal static string InstallingMSSQL
        {
            get
            {
                return ResourceManager.GetString("InstallingMSSQL", Culture);
            }
        }

        internal static string CreatingDBInstance
        {
            get
            {
                return ResourceManager.GetString("CreatingDBInstance", Culture);
            }
        }

        internal static string FTPFoldersInitialization
        {
            get
            {
                return ResourceManager.GetString("FTPFoldersInitialization", Culture);
            }
        }

        internal static string ServiceInstallation
        {
            get
            {
                return ResourceManager.GetString("ServiceInstallation", Culture);
            }
        }

        internal static string iQuoteBackOfficeInstallation
        {
            get
            {
                return ResourceManager.GetString("iQuoteBackOfficeInstallation", Culture);
            }
        }

        internal static string SavingUserPreferences
        {
            get
            {
                return ResourceManager.GetString("SavingUserPreferences", Culture);
            }
        }

        internal static string CopyClientFiles
        {
            get
            {
                return ResourceManager.GetString("CopyClientFiles", Culture);
            }
        }

        internal static string FolderInitialization
        {
            get
            {
                return ResourceManager.GetString("FolderInitialization", Culture);
            }
        }

        internal static string CopyLiveUpdateFiles
        {
            get
            {
                return ResourceManager.GetString("CopyLiveUpdateFiles", Culture);
            }
        }

        internal static string StartLiveUpdate
        {
            get
            {
                return ResourceManager.GetString("StartLiveUpdate", Culture);
            }
        }

        internal static string EulaText
        {
            get
            {
                return ResourceManager.GetString("EulaText", Culture);
            }
        }
    }
}
