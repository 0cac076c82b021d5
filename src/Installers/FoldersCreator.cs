/*
 * Builds the data library for either a server or a local install. It creates the library root,
 * unpacks the matching data package through a modal PrepareForm, then copies each top-level folder
 * from the package's Data\Server or Data\Local temp folder into the chosen library path. Any
 * folder already there with the same name is replaced. An exception or an unsuccessful unpack
 * returns false.
 */
using iQuoteSetup.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace iQuoteSetup.Installers
{
    public static class FoldersCreator
    {
        /// <summary>
        /// isServer chooses the target path, the package name and the temp subfolder. Server uses
        /// LibraryPathServer, Data_Server.iqz and Data\Server, and the local case uses the Local
        /// counterparts.
        /// </summary>
        public static bool InizializzaCartelle(bool isServer)
        {
            Log.Write("Starting InizializzaCartelle", LogFileLevel.High, "FoldersCreator", "InizializzaCartelle");
            try
            {
                // The root is created first, and a failure here stops before any package is
                // unpacked.
                Directory.CreateDirectory(SetupOptions.LibraryPathRoot);
            }
            catch (Exception ex)
            {
                Log.Write($"Exception in InizializzaCartelle {ex.Message}", LogFileLevel.High, "FoldersCreator", "InizializzaCartelle");
                return false;
            }

            try
            {
                string percorso;
                string cartella;
                if (isServer)
                {
                    percorso = SetupOptions.LibraryPathServer;
                    cartella = "Server";
                    var pf = new PrepareForm(new List<string> { "Data_Server.iqz" }, true);
                    pf.StartPosition = FormStartPosition.CenterParent;
                    pf.ShowDialog();
                    var rc = pf.ReturnCode;
                    pf.Dispose();
                    if (rc != ReturnCode.Ok)
                    {
                        Log.Write($"GetNecessaryData of Data_Server.iqz Error: Return Code {rc}", LogFileLevel.VeryHigh, "Program", "Main");
                        Application.DoEvents();
                        return false;
                    }
                }
                else
                {
                    percorso = SetupOptions.LibraryPathLocal;
                    cartella = "Local";
                    var pf = new PrepareForm(new List<string> { "Data_Local.iqz" }, true);
                    pf.StartPosition = FormStartPosition.CenterParent;
                    pf.ShowDialog();
                    var rc = pf.ReturnCode;
                    pf.Dispose();
                    if (rc != ReturnCode.Ok)
                    {
                        Log.Write($"GetNecessaryData of Data_Local.iqz Error: Return Code {rc}", LogFileLevel.VeryHigh, "Program", "Main");
                        Application.DoEvents();
                        return false;
                    }
                }
                Directory.CreateDirectory(percorso);
                // Only the top-level subfolders of the temp data folder are copied. Loose files
                // directly inside it are not.
                foreach (var item in Directory.GetDirectories(Path.Combine(Program.TempFolder, "Data", cartella)))
                {
                    var folder = new DirectoryInfo(item);
                    var cartellaPercorso = Path.Combine(percorso, folder.Name);
                    // Each matching folder is deleted first, so the copy replaces it rather than
                    // merging with its old contents. Folders in the target that are not in the
                    // package are left untouched.
                    if (Directory.Exists(cartellaPercorso))
                        Directory.Delete(cartellaPercorso, true);
                    Utilities.CopyFolder(item, cartellaPercorso);
                }
            }
            catch (Exception ex)
            {
                Log.Write($"Exception in InizializzaCartelle {ex.Message}", LogFileLevel.High, "FoldersCreator", "InizializzaCartelle");
                return false;
            }

            Log.Write("Ending InizializzaCartelle", LogFileLevel.High, "FoldersCreator", "InizializzaCartelle");
            return true;
        }
    }
}
