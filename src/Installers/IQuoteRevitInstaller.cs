/*
 * Installs the add-in for each selected host version, finds installed versions that still lack it,
 * and checks and removes it. InstallaIQuoteRevit walks SetupOptions.RevitApplications. For each
 * entry it fetches a package through PrepareForm, copies the version folder into
 * SetupOptions.PercorsoProgrammaRevit, records the application under the product's Applications
 * registry key and writes a .addin manifest into that version's add-in folder. UninstallRevit
 * undoes this for one version, finding its entries by the stored Type and its files by the stored
 * Path. GetRevitAddinFolder is the one version-to-folder mapping used by search, install and
 * uninstall, so the manifest is looked for where it was written.
 */
using iQuoteSetup.Enums;
using iQuoteSetup.Models;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace iQuoteSetup.Installers
{
   public static class IQuoteRevitInstaller
   {

      #region Helpers

      /// <summary>
      /// Versions R2024 to R2026 resolve under CommonApplicationData, shared by all users, while
      /// R2027 resolves under the current user's roaming ApplicationData; the range test relies on
      /// the enum's ordering. Example: R2025 gives &lt;CommonApplicationData&gt;\...\Addins\2025.
      /// Any version without a case returns null, which UninstallRevit checks and which makes
      /// Directory.CreateDirectory throw in UpdateRevitAddinFolder.
      /// </summary>
      private static string GetRevitAddinFolder( VersioneRevit versione)
      {
         string CurrentAddinFolder = null;
         Environment.SpecialFolder addinRoot = Environment.SpecialFolder.ApplicationData;
         if (versione >= VersioneRevit.R2024 && versione <= VersioneRevit.R2026)
         {
            addinRoot = Environment.SpecialFolder.CommonApplicationData;
         }
         string RevitAddinFolder = Environment.GetFolderPath(addinRoot);
         switch (versione)
         {
            case VersioneRevit.R2024:
               CurrentAddinFolder = Path.Combine(RevitAddinFolder, "Autodesk", "Revit", "Addins", "2024");
               break;

            case VersioneRevit.R2025:
               CurrentAddinFolder = Path.Combine(RevitAddinFolder, "Autodesk", "Revit", "Addins", "2025");
               break;
            case VersioneRevit.R2026:
               CurrentAddinFolder = Path.Combine(RevitAddinFolder, "Autodesk", "Revit", "Addins", "2026");
               break;
            case VersioneRevit.R2027:
               CurrentAddinFolder = Path.Combine(RevitAddinFolder, "Autodesk", "Revit", "Addins", "2027");
               break;

         }
         return CurrentAddinFolder;

      }
      #endregion





      /// <summary>
      /// slot is the progress-bar share for all applications, split by integer division: slot 30
      /// with 4 applications gives 7 per application, so the bar advances 28. A null list installs
      /// nothing and returns true; the first failing application returns false, leaving those
      /// before it installed.
      /// </summary>
      public static bool InstallaIQuoteRevit(ProgressBar pb, Label lb, int slot)
      {
         Log.Write("Starting InstallaIQuoteRevit", LogFileLevel.High, "iQuoteRevitInstaller", "InstallaIQuoteRevit");
         try
         {

            Directory.CreateDirectory(SetupOptions.PercorsoProgrammaRoot);

            Directory.CreateDirectory(new DirectoryInfo(SetupOptions.PercorsoProgrammaRevit).FullName);
            if (SetupOptions.RevitApplications != null)
            {
               // arch follows the operating system's bitness and picks the Revit\<arch>\<version>
               // source folder in the extracted package.
               string arch = "x64";
               if (!Environment.Is64BitOperatingSystem)
               {
                  arch = "x86";
               }
               int increment = 0;
               // The Count check keeps the division away from zero; an empty list leaves increment
               // at 0 and the loop body never runs.
               if (SetupOptions.RevitApplications.Count() > 0)
               {
                  increment = slot / SetupOptions.RevitApplications.Count();

               }
               foreach (RevitApp app in SetupOptions.RevitApplications)
               {
                  lb.Text = Properties.Resources.Installing + string.Format(" {0} {1}", app.tipo, app.versione);
                  // The loop runs on the UI thread, so DoEvents lets the label repaint before the
                  // modal form opens.
                  Application.DoEvents();

                  string iqzFile = app.GetIQZname("x64");
                  PrepareForm pf = new PrepareForm(new List<string>() { iqzFile },true);
                  pf.StartPosition = FormStartPosition.CenterParent;
                  pf.ShowDialog();
                  ReturnCode code = pf.ReturnCode;
                  pf.Dispose();
                  // Anything but ReturnCode.Ok stops the whole install, not just this application.
                  if (code != ReturnCode.Ok)
                  {
                     Log.Write($"GetNecessaryData of {iqzFile} Error: Return Code {code}", LogFileLevel.VeryHigh, "Program", "Main");

                     Application.DoEvents();
                     return false;
                  }



                  try
                  {
                     // The target folder is named by the enum, e.g. PercorsoProgrammaRevit\R2025.
                     // UninstallRevit deletes Path\<tipo>, and UpdateRevitAddinFolder reads the
                     // manifest template from a folder with the same name, so the three must
                     // agree.
                     Utilities.CopyFolder(Path.Combine(Program.TempFolder, "Setup", "iQuoteRevit", "Revit", arch,app.versione.ToString()), Path.Combine(SetupOptions.PercorsoProgrammaRevit, app.versione.ToString()));
                  }
                  catch (Exception excp)
                  {
                     Log.Write($"Exception in InstallaIQuoteRevit: {excp.Message}", LogFileLevel.VeryHigh, "IQuoteInstaller", "InstallaIQuoteRevit");
                     return false;
                  }

                  try
                  {
                     RegistryKey rkconfig;
                     // Layout written: Path on the product key, then Applications\<Descrizione>
                     // holding ExecutableFile (Revit.exe in the product's folder), Chiave
                     // (app.SubKey) and Type (the enum name). Path is rewritten with the same
                     // value on every iteration.
                     rkconfig = Registry.LocalMachine.OpenSubKey("Software\\Dranedex Consulting\\iQuoteRevit", true);
                     if (rkconfig == null)
                     {
                        rkconfig = Registry.LocalMachine.CreateSubKey("Software\\Dranedex Consulting\\iQuoteRevit");
                     }

                     rkconfig.SetValue("Path", SetupOptions.PercorsoProgrammaRevit, RegistryValueKind.String);

                     // Applications is created under the product key on the first install and
                     // reused afterwards.
                     RegistryKey rkconfigAppList = rkconfig.OpenSubKey("Applications", true);
                     if (rkconfigAppList == null)
                     {
                        rkconfigAppList = rkconfig.CreateSubKey("Applications");
                     }
                     // Descrizione is the subkey name, so two applications with the same product
                     // name share one entry and the later one's values win.
                     RegistryKey rkAppKey = rkconfigAppList.OpenSubKey(app.Descrizione, true);
                     if (rkAppKey == null)
                     {
                        rkAppKey = rkconfigAppList.CreateSubKey(app.Descrizione);
                     }
                     rkAppKey.SetValue("ExecutableFile", Path.Combine(app.Folder, "Revit.exe"), RegistryValueKind.String);
                     rkAppKey.SetValue("Chiave", app.SubKey, RegistryValueKind.String);
                     // Type holds the enum name, which LookForRegistryKey parses back to match
                     // entries at uninstall time.
                     rkAppKey.SetValue("Type", app.versione.ToString(), RegistryValueKind.String);
                     rkAppKey.Dispose();

                     rkconfigAppList.Dispose();

                     rkconfig.Dispose();
                     // The manifest is written only after the folder copy, since its template
                     // comes from the copied folder. A false result is thrown so that the catch
                     // below logs it and returns false.
                     if (!UpdateRevitAddinFolder(app))
                     {
                        throw new Exception("Error updating Revit Addin folder");
                     }
                  }
                  catch (Exception excp)
                  {
                     Log.Write($"Exception in InstallaIQuoteRevit: {excp.Message}", LogFileLevel.VeryHigh, "IQuoteInstaller", "InstallaIQuoteRevit");
                     return false;
                  }
                  // The bar advances only after the application is fully installed.
                  pb.Increment(increment);
                  Application.DoEvents();

               }
            }
         }
         catch (Exception excp)
         {
            Log.Write($"Exception in InstallaIQuoteRevit: {excp.Message}", LogFileLevel.VeryHigh, "IQuoteInstaller", "InstallaIQuoteRevit");
            return false;
         }

         Log.Write("Ending InstallaIQuoteRevit", LogFileLevel.High, "iQuoteRevitInstaller", "InstallaIQuoteRevit");
         return true;
      }






      /// <summary>
      /// Lists installed host products, from year subkeys 2024 to 2027 under the machine's software
      /// key, whose add-in manifest is not yet in that year's add-in folder. An exception inside
      /// one year ends the scan of that year only; one outside the loop returns what was gathered
      /// so far. A missing key yields an empty list, never null.
      /// </summary>
      public static List<RevitApp> SearchRevit()
      {
         List<RevitApp> lst = new List<RevitApp>();
         try
         {

            // The key is opened read-only; when it is absent no host version is installed and the
            // list stays empty.
            RegistryKey revitKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Autodesk\\Revit");
            if (revitKey == null)
            {
               return lst;
            }
            string[] subkeynames = revitKey.GetSubKeyNames();
            if (subkeynames == null)
            {
               return lst;
            }
            RegistryKey yearKey = null;
            foreach (string key in subkeynames)
            {
               try
               {
                  switch (key)
                  {
                     case "2024":
                        yearKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Autodesk\\Revit\\" + key);
                        if (yearKey == null) { continue; }
                        break;

                     case "2025":
                        yearKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Autodesk\\Revit\\" + key);
                        if (yearKey == null) { continue; }
                        break;
                     case "2026":
                        yearKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Autodesk\\Revit\\" + key);
                        if (yearKey == null) { continue; }
                        break;
                     case "2027":
                        yearKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Autodesk\\Revit\\" + key);
                        if (yearKey == null) { continue; }
                        break;
                     default:
                        // Year subkeys other than the four listed are skipped.
                        continue;
                  }




                  // Only product subkeys with a colon in the name are read. A product key lacking
                  // ProductName or InstallationLocation makes ToString throw, which abandons the
                  // remaining products of that year.
                  string[] productKeyNames = yearKey.GetSubKeyNames().Where(a => a.Contains(":")).ToArray();
                  foreach (string productKeyName in productKeyNames)
                  {
                     RegistryKey productKey = yearKey.OpenSubKey(productKeyName);
                     // Registry names ignore case; some registries hand them back lower-cased.
                     string[] splitted = productKeyName.ToUpper().Split(':');

                     switch (key) {

                        case "2024":
                           // The name must split into exactly two parts: a name with two colons
                           // gives three parts and is skipped even when its first part matches.
                           if (splitted.Length == 2 && splitted[0] == "REVIT-05")
                           {
                              RevitApp app = new RevitApp()
                              {
                                 Descrizione = productKey.GetValue("ProductName").ToString(),
                                 Folder = productKey.GetValue("InstallationLocation").ToString(),
                                 SubKey = productKey.Name,
                                 versione = VersioneRevit.R2024,
                                 tipo = SoftwareType.REVIT
                              };
                              // The manifest test depends only on the year, not on the product, so
                              // once that year's manifest exists every product of that year is
                              // left out. For R2027 the test looks in the current user's profile.
                              if (!File.Exists(Path.Combine(GetRevitAddinFolder(VersioneRevit.R2024), "DranedexConsulting.iQuoteRevit.addin")))
                              {
                                 lst.Add(app);
                              }
                           }
                           break;
                        case "2025":
                           if (splitted.Length == 2 && splitted[0] == "REVIT-05")
                           {
                              RevitApp app = new RevitApp()
                              {
                                 Descrizione = productKey.GetValue("ProductName").ToString(),
                                 Folder = productKey.GetValue("InstallationLocation").ToString(),
                                 SubKey = productKey.Name,
                                 versione = VersioneRevit.R2025,
                                 tipo = SoftwareType.REVIT
                              };
                              if (!File.Exists(Path.Combine(GetRevitAddinFolder(VersioneRevit.R2025), "DranedexConsulting.iQuoteRevit.addin")))
                              {
                                 lst.Add(app);
                              }
                           }
                           break;
                        case "2026":
                           if (splitted.Length == 2 && splitted[0] == "REVIT-05")
                           {
                              RevitApp app = new RevitApp()
                              {
                                 Descrizione = productKey.GetValue("ProductName").ToString(),
                                 Folder = productKey.GetValue("InstallationLocation").ToString(),
                                 SubKey = productKey.Name,
                                 versione = VersioneRevit.R2026,
                                 tipo = SoftwareType.REVIT
                              };
                              if (!File.Exists(Path.Combine(GetRevitAddinFolder(VersioneRevit.R2026), "DranedexConsulting.iQuoteRevit.addin")))
                              {
                                 lst.Add(app);
                              }
                           }
                           break;
                        case "2027":
                           if (splitted.Length == 2 && splitted[0] == "REVIT-05")
                           {
                              RevitApp app = new RevitApp()
                              {
                                 Descrizione = productKey.GetValue("ProductName").ToString(),
                                 Folder = productKey.GetValue("InstallationLocation").ToString(),
                                 SubKey = productKey.Name,
                                 versione = VersioneRevit.R2027,
                                 tipo = SoftwareType.REVIT
                              };
                              if (!File.Exists(Path.Combine(GetRevitAddinFolder(VersioneRevit.R2027), "DranedexConsulting.iQuoteRevit.addin")))
                              {
                                 lst.Add(app);
                              }
                           }
                           break;
                     }
                  }
               }
               catch (Exception)
               {
               }
            }
         }
         catch (Exception)
         {
            return lst;
         }
         return lst;
      }





      #region Configuration



      /// <summary>
      /// Reports installed only when the registered Path exists and iQuoteRevit.dll sits in one of
      /// its per-year folders.
      /// </summary>
      public static bool CheckRevitInstallazione()
      {
         Log.Write("Starting CheckRevitInstallazione", LogFileLevel.Normal, "iQuoteRevitInstaller", "CheckRevitInstallazione");
         
         using (RegistryKey rkconfig = Registry.LocalMachine.OpenSubKey("Software\\Dranedex Consulting\\iQuoteRevit"))
         {
            if (rkconfig != null)
            {
               object path = rkconfig.GetValue("Path");
               if (path != null)
               {
                  // The search covers Path itself and every folder below it, so one copy of
                  // iQuoteRevit.dll at any depth, for any version, makes the check pass.
                  if (Directory.Exists(path.ToString()) && Directory.GetFiles(path.ToString(), "iQuoteRevit.dll", SearchOption.AllDirectories).Any())
                  {
                     Log.Write("Ending CheckRevitInstallazione", LogFileLevel.Normal, "iQuoteRevitInstaller", "CheckRevitInstallazione");
                     return true;
                  }
               }
            }
         }
         Log.Write("Ending CheckRevitInstallazione", LogFileLevel.Normal, "iQuoteRevitInstaller", "CheckRevitInstallazione");
         return false;
      }
      #endregion

      #region Info Plugin Support

      /// <summary>
      /// Collects the Chiave values of registered applications whose Type parses to the given
      /// version, and adds their key names to Descr. An unparsable Type leaves tipoRegistrato at
      /// the enum default and is compared as that value.
      /// </summary>
      private static List<string> LookForRegistryKey(VersioneRevit tipo, ref List<string> Descr)
      {
         List<string> chiavi = new List<string>();
         // Opened read-only; without the Applications key the returned list is empty and Descr is
         // unchanged.
         using (RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\Dranedex Consulting\\iQuoteRevit\\Applications"))
         {
            if (rk != null)
            {
               string[] keyNames = rk.GetSubKeyNames();
               if (keyNames != null)
               {
                  foreach (string keyName in keyNames)
                  {
                     using (RegistryKey rks = rk.OpenSubKey(keyName))
                     {
                        if (rks != null)
                        {
                           // A subkey without a Type value makes ToString throw, and the exception
                           // leaves this method uncaught.
                           Enum.TryParse(rks.GetValue("Type").ToString(), out VersioneRevit tipoRegistrato);
                           if (tipoRegistrato == tipo)
                           {
                              // The last segment of the full key name is the Descrizione written
                              // at install, which UninstallRevit uses to delete the entry.
                              Descr.Add(rks.Name.Split('\\').Last());
                              chiavi.Add(rks.GetValue("Chiave").ToString());
                           }
                        }
                     }
                  }
               }
            }
         }
         return chiavi;
      }

      #endregion



      /// <summary>
      /// Order: the manifest in the version's add-in folder, the matching Applications entries, the
      /// uninstall entry, then the version folder under Path and, if no file is left, Path's
      /// parent. Entries and folders of other versions are kept.
      /// </summary>
      public static void UninstallRevit(VersioneRevit tipo, Guid UninstallerKey)
      {
         Log.Write("Starting UninstallRevit", LogFileLevel.High, "IQuoteRevitInstaller", "UninstallRevit");
         string path = "";

         List<string> deleted = new List<string>();
         // The key names go into deleted, and the returned Chiave list is discarded. Each
         // name is then combined into a relative path below.
         LookForRegistryKey(tipo, ref deleted);
         using (RegistryKey rkconfig = Registry.LocalMachine.OpenSubKey("Software\\Dranedex Consulting\\iQuoteRevit"))
         {
            if (rkconfig != null)
            {
               object pathV = rkconfig.GetValue("Path");
               if (pathV != null)
               {
                  path = pathV.ToString();
               }
            }
         }
         // Null for a version with no mapping, in which case no manifest is removed.
         string RevitAddinFolder = GetRevitAddinFolder(tipo);
        
         if (RevitAddinFolder != null && File.Exists(Path.Combine(RevitAddinFolder, "DranedexConsulting.iQuoteRevit.addin")))
         {
            File.Delete(Path.Combine(RevitAddinFolder, "DranedexConsulting.iQuoteRevit.addin"));
         }
         foreach (string subkeytodelete in deleted)
         {
            // Path.Combine joins with a backslash on Windows, giving
            // iQuoteRevit\Applications\<name> with the registry's own separator.
            Utilities.DeleteRegistryKey(Path.Combine("iQuoteRevit", "Applications", subkeytodelete));
         }
         Utilities.DeleteUnistallRegistryKey(UninstallerKey);
         // If Path was never registered, path is empty and no folder is touched; a year folder
         // that is already gone is skipped.
         if (path != "")
         {
            if (Directory.Exists(Path.Combine(path, tipo.ToString())))
               Directory.Delete(Path.Combine(path, tipo.ToString()), true);

            // Unlike UninstallLiveUpdate, every file counts here. Example: Path C:\P\Revit with
            // only R2025 installed; after C:\P\Revit\R2025 is removed, C:\P is deleted with its
            // remaining empty folders only if no file at all is left anywhere under it.
            if (Directory.GetFiles(Path.GetDirectoryName(path), "*.*", SearchOption.AllDirectories).Count() == 0)
            {
               Directory.Delete(Path.GetDirectoryName(path), true);
            }
         }

         Log.Write("Ending UninstallRevit", LogFileLevel.High, "IQuoteRevitInstaller", "UninstallRevit");
      }

      /// <summary>
      /// Rewrites the copied manifest template for one version into its add-in folder and returns
      /// false on any error, which the installer turns into a failed install.
      /// </summary>
      private static bool UpdateRevitAddinFolder(RevitApp App)
      {
         try
         {

            string RevitAddinFolder = GetRevitAddinFolder(App.versione);

            Directory.CreateDirectory(RevitAddinFolder);

            // Every %AddinFolder% token becomes the absolute version folder; e.g. with
            // PercorsoProgrammaRevit C:\P, R2024 gives C:\P\R2024. The result is written as UTF-16
            // and replaces any manifest already there.
            string[] lines = File.ReadAllLines(Path.Combine(SetupOptions.PercorsoProgrammaRevit, App.versione.ToString(), "DranedexConsulting.iQuoteRevit.addin"))
              .Select(l => l.Replace("%AddinFolder%", Path.Combine(SetupOptions.PercorsoProgrammaRevit, App.versione.ToString()))).ToArray();

            File.WriteAllLines(Path.Combine(RevitAddinFolder, "DranedexConsulting.iQuoteRevit.addin"), lines, Encoding.Unicode);
         }
         catch (Exception excp)
         {

            Log.Write($"Exception in UpdateRevitAddinFolder: {excp.Message}", LogFileLevel.VeryHigh, "IQuoteInstaller", "UpdateRevitAddinFolder");
            return false;
         }
         return true;
      }
   }
}
