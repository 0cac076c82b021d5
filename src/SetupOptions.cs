/*
 * Holds the setup wizard's shared state in static members, so every page reads and writes the same
 * values without passing them around. The two selected base folders feed the root properties,
 * which may append a "Dranedex Consulting" folder. Every install and library path is built from
 * those roots each time it is read, so changing a selection changes every derived path at once.
 * NextStep and PreviousStep map a step name to its neighbour in a fixed linear sequence. The
 * remaining fields are flags, identifiers and lists with no checks or logic in this class.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using iQuoteSetup.Enums;
using System.IO;
using iQuoteSetup.Models;
using Microsoft.Win32;
using System.Security.Principal;

namespace iQuoteSetup
{
    public static class SetupOptions
    {
        /// <summary>
        /// Starts as "" rather than null, so until a folder is chosen the root becomes the relative
        /// path "Dranedex Consulting" and the library paths below are built from it.
        /// </summary>
        public static string SelectedLibraryPath = "";
        /// <summary>
        /// Base folder for program installs; it feeds PercorsoProgrammaRoot and, through it, every
        /// Percorso property below.
        /// </summary>
        public static string SelectedPercorsoProgramma = "";

        public static string LibraryPathRoot
        {
            get
            {
                // Appends the "Dranedex Consulting" folder unless the selected path already
                // contains that text in any letter case, so choosing a folder inside it does not
                // nest the name twice. A null selection gives null, not false, so it is returned
                // as is.
                return SelectedLibraryPath?.ToLower()?.Contains("dranedex consulting") == false ? Path.Combine(SelectedLibraryPath, @"Dranedex Consulting") : SelectedLibraryPath;
            }
        }
        public static string PercorsoProgrammaRoot
        {
            get
            {
                // Same rule as LibraryPathRoot, applied to the program folder: "C:\Apps" becomes
                // "C:\Apps\Dranedex Consulting", while "C:\DRANEDEX CONSULTING" is kept unchanged.
                return SelectedPercorsoProgramma?.ToLower()?.Contains("dranedex consulting") == false ? Path.Combine(SelectedPercorsoProgramma, @"Dranedex Consulting") : SelectedPercorsoProgramma;
            }
        }

        public static string LibraryPathServer
        {
            get
            {
                // With root "D:\Data\Dranedex Consulting" this yields "D:\Data\Dranedex
                // Consulting\iQuote\Server\Public"; PrivateAttachmentsPath sits beside it as
                // "...\iQuote\Server\Private".
                return Path.Combine(LibraryPathRoot, "iQuote", "Server", "Public");
            }
        }

        public static string LibraryPathLocal
        {
            get
            {
                return Path.Combine(LibraryPathRoot, "iQuote", "Local");
            }
        }

        public static string PrivateAttachmentsPath
        {
            get
            {
                return Path.Combine(LibraryPathRoot, "iQuote", "Server", "Private");
            }
        }
        
        /// <summary>
        /// Resolves to the same folder as PercorsoProgrammaCad, just as PercorsoRevitApplication
        /// matches PercorsoProgrammaRevit, so either name gives the same path.
        /// </summary>
        public static string PercorsoAutoCADApplication
        {
            get
            {
                return Path.Combine(PercorsoProgrammaRoot, "iQuote", "iQuoteCad");
            }
        }
        public static string PercorsoRevitApplication
        {
            get
            {
                return Path.Combine(PercorsoProgrammaRoot, "iQuote", "iQuoteRevit");
            }
        }
        public static string PercorsoProgrammaWin
        {
            get
            {
                return Path.Combine(PercorsoProgrammaRoot, "iQuote", "iQuoteWin");
            }
        }
        public static string PercorsoProgrammaLiveUpdate
        {
            get
            {
                return Path.Combine(PercorsoProgrammaRoot, "iQuote", "iQuoteLiveUpdate");
            }
        }
        public static string PercorsoProgrammaCad
        {
            get
            {
                return Path.Combine(PercorsoProgrammaRoot, "iQuote", "iQuoteCad");
            }
        }
        public static string PercorsoProgrammaRevit
        {
            get
            {
                return Path.Combine(PercorsoProgrammaRoot, "iQuote", "iQuoteRevit");
            }
        }
        public static string PercorsoProgrammaBackoffice
        {
            get
            {
                return Path.Combine(PercorsoProgrammaRoot, "iQuote", "iQuoteBackoffice");
            }
        }
        public static string PercorsoProgrammaService
        {
            get
            {
                return Path.Combine(PercorsoProgrammaRoot, "iQuote", "iQuoteService");
            }
        }
        
        public static string PercorsoCadTemplatePath = "";
        public static bool AcceptedEULA = false;
        public static string CurrentStepName = "";
        public static int TipoServer = 0;
        public static string SitoAmministrazione = "";
        /// <summary>
        /// WorkGroupId and IdWorkgroup are separate fields, and writing one does not update the
        /// other.
        /// </summary>
        public static string WorkGroupId = "";
        public static string IdWorkgroup = "";
        public static string OpenUrl = "";
        /// <summary>
        /// Starts empty, and nothing in this class adds to it or reads it.
        /// </summary>
        public static List<Control> Controlls = new List<Control>();

        /// <summary>
        /// Maps a step name to the next one along Benvenuto, EULA, SelezioneTipoInstallazione,
        /// InstallationProgress, Fine. An empty or unrecognised name, including FineUsrControl
        /// itself, yields FineUsrControl. A null name throws NullReferenceException at
        /// current.Equals.
        /// </summary>
        public static string NextStep(string current)
        {
            Log.Write("Starting NextStep", LogFileLevel.Normal, "SetupOptions", "NextStep");
            string next = "FineUsrControl";
            if (!current.Equals(""))
            {
                switch (current)
                {
                    case "BenvenutoUsrControl":
                        next = "EULAUsrControl";
                        break;

                    case "EULAUsrControl":
                        next = "SelezioneTipoInstallazioneUsrControl";
                        break;

                    case "SelezioneTipoInstallazioneUsrControl":
                        next = "InstallationProgressUsrControl";
                        break;

                    case "InstallationProgressUsrControl":
                        next = "FineUsrControl";
                        break;
                }
            }
            Log.Write("Ending NextStep", LogFileLevel.Normal, "SetupOptions", "NextStep");
            return next;
        }

        /// <summary>
        /// Reverse of NextStep. The default is BenvenutoUsrControl, so the first step, an empty
        /// name and any unlisted name lead back to the first step. That includes FineUsrControl,
        /// which goes to BenvenutoUsrControl rather than to InstallationProgressUsrControl. A null
        /// name throws as in NextStep.
        /// </summary>
        public static string PreviousStep(string current)
        {
            Log.Write("Starting PreviousStep", LogFileLevel.Normal, "SetupOptions", "PreviousStep");
            string previous = "BenvenutoUsrControl";
            if (!current.Equals(""))
            {
                switch (current)
                {
                    case "EULAUsrControl":
                        previous = "BenvenutoUsrControl";
                        break;

                    case "SelezioneTipoInstallazioneUsrControl":
                        previous = "EULAUsrControl";
                        break;

                    case "InstallationProgressUsrControl":
                        previous = "SelezioneTipoInstallazioneUsrControl";
                        break;
                }
            }
            Log.Write("Ending PreviousStep", LogFileLevel.Normal, "SetupOptions", "PreviousStep");
            return previous;
        }

        /// <summary>
        /// Each install flag has a matching installed flag below. Both sets start false, and
        /// nothing in this class sets or compares them.
        /// </summary>
        public static bool installBackoffice = false;
        public static bool installWin = false;
        public static bool installCad = false;
        public static bool installRevit = false;
        public static bool installLiveupdate = false;

        /// <summary>
        /// All four start false and are never derived from the running system in this class.
        /// </summary>
        public static bool IsWin11 = false;
        public static bool IsWin10 = false;
        public static bool IsWin8 = false;
        public static bool IsWin7 = false;

        public static bool installedBackoffice = false;
        public static bool installedWin = false;
        public static bool installedCad = false;
        public static bool installedRevit = false;
        public static bool installedLiveupdate = false;

        /// <summary>
        /// Both lists start empty and are shared by every reader of this class; nothing here adds
        /// to them.
        /// </summary>
        public static List<CadApp> CadApplications = new List<CadApp>();
        public static List<RevitApp> RevitApplications = new List<RevitApp>();
    }
}
