/*
 * Installs, starts, detects and removes the live-update helper. InstallaIQuoteLiveUpdate fetches
 * the package through a modal PrepareForm, replaces the folder at
 * SetupOptions.PercorsoProgrammaLiveUpdate with a copy of the extracted Setup\iQuoteLiveUpdate
 * folder under Program.TempFolder, and adds an all-users shortcut. It then writes two machine-wide
 * registry values: the install Path under the product's Software key, and a Run entry that
 * launches the exe with /Silent at logon. CheckLiveUpdateInstallazione and UninstallLiveUpdate
 * find the installation only through that Path value, so a folder copied without a successful
 * registry write is invisible to them.
 */
using iQuoteSetup.Enums;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
namespace iQuoteSetup.Installers
{
   public static class IQuoteLiveUpdateInstaller
   {
      /// <summary>
      /// Steps run in a fixed order, and the first failure returns false at once; steps already
      /// done, such as the copied folder or the shortcut, are left in place. Each inner try logs
      /// its own exception, while the outer catch takes failures from PrepareForm and the directory
      /// work.
      /// </summary>
      public static bool InstallaIQuoteLiveUpdate()
      {
         Log.Write("Starting InstallaIQuoteLiveUpdate", LogFileLevel.High, "IQuoteLiveUpdateInstaller", "InstallaIQuoteLiveUpdate");
         try
         {
            // The form is shown modally and its ReturnCode is read before Dispose; anything other
            // than ReturnCode.Ok ends the install before the install folder is touched.
            PrepareForm pf = new PrepareForm(new List<string>() { "Setup_iQuoteLiveUpdate.iqz" }, true);
            pf.StartPosition = FormStartPosition.CenterParent;
            pf.ShowDialog();
            ReturnCode code = pf.ReturnCode;
            pf.Dispose();
            if (code != ReturnCode.Ok)
            {
               Log.Write($"GetNecessaryData of Setup_iQuoteLiveUpdate.iqz Error: Return Code {code}", LogFileLevel.VeryHigh, "Program", "Main");

               Application.DoEvents();
               return false;
            }


            Directory.CreateDirectory(SetupOptions.PercorsoProgrammaRoot);

            // A previous install folder is deleted with all its contents, so files left by an
            // older version cannot remain next to the new copy.
            DirectoryInfo lu = new DirectoryInfo(SetupOptions.PercorsoProgrammaLiveUpdate);
            if (lu.Exists)
            {
               lu.Delete(true);
            }
            // lu.Parent is null only when the configured path is a drive root; that raises an
            // exception here, which the outer catch turns into false.
            Directory.CreateDirectory(lu.Parent.FullName);
            try
            {
               Utilities.CopyFolder(Path.Combine(Program.TempFolder, "Setup", "iQuoteLiveUpdate"), lu.FullName);
            }
            catch (Exception excp)
            {
               Log.Write($"Exception in InstallaIQuoteLiveUpdate: {excp.Message}", LogFileLevel.VeryHigh, "IQuoteLiveUpdateInstaller", "InstallaIQuoteLiveUpdate");
               return false;
            }
            try
            {
               Utilities.CreateShortcutForAllUsers("iQuote LiveUpdate", $"{SetupOptions.PercorsoProgrammaLiveUpdate}\\iQuoteLiveUpdate.exe", $"{SetupOptions.PercorsoProgrammaLiveUpdate}\\iQuoteLiveUpdate.exe", "", "");
            }
            catch (Exception excp)
            {
               Log.Write($"Exception in InstallaIQuoteLiveUpdate: {excp.Message}", LogFileLevel.VeryHigh, "IQuoteLiveUpdateInstaller", "InstallaIQuoteLiveUpdate");
               return false;
            }

            try
            {
               // The product key is opened writable and created when missing; a null from
               // CreateSubKey logs the end message and returns false. Writing under LocalMachine
               // needs administrative rights, and a refusal throws into the catch below.
               using (RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\Dranedex Consulting\\iQuoteLiveUpdate", true))
               {
                  if (rk != null)
                  {
                     rk.SetValue("Path", SetupOptions.PercorsoProgrammaLiveUpdate, RegistryValueKind.String);
                  }
                  else
                  {
                     using (RegistryKey rk2 = Registry.LocalMachine.CreateSubKey("Software\\Dranedex Consulting\\iQuoteLiveUpdate"))
                     {
                        if (rk2 != null)
                        {
                           rk2.SetValue("Path", SetupOptions.PercorsoProgrammaLiveUpdate, RegistryValueKind.String);
                        }
                        else
                        {
                           Log.Write("Ending InstallaIQuoteLiveUpdate", LogFileLevel.High, "IQuoteLiveUpdateInstaller", "InstallaIQuoteLiveUpdate");
                           return false;
                        }
                     }
                  }
               }
            }
            catch (Exception excp)
            {
               Log.Write($"Exception in InstallaIQuoteLiveUpdate: {excp.Message}", LogFileLevel.VeryHigh, "IQuoteLiveUpdateInstaller", "InstallaIQuoteLiveUpdate");
               return false;
            }

            try
            {
               // The Run value holds the exe path plus /Silent, built by concatenation with a
               // backslash; it names the same exe that RunIQuoteLiveUpdate starts. Under
               // LocalMachine it applies to every user who logs on.
               using (RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true))
               {
                  if (rk != null)
                  {
                     rk.SetValue("iQuoteLiveUpdate", $"{SetupOptions.PercorsoProgrammaLiveUpdate}\\iQuoteLiveUpdate.exe /Silent", RegistryValueKind.String);
                  }
                  else
                  {
                     using (RegistryKey rk2 = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run"))
                     {
                        if (rk2 != null)
                        {
                           rk2.SetValue("iQuoteLiveUpdate", $"{SetupOptions.PercorsoProgrammaLiveUpdate}\\iQuoteLiveUpdate.exe /Silent", RegistryValueKind.String);
                        }
                        else
                        {
                           Log.Write("Ending InstallaIQuoteLiveUpdate", LogFileLevel.High, "IQuoteLiveUpdateInstaller", "InstallaIQuoteLiveUpdate");
                           return false;
                        }
                     }
                  }
               }
            }
            catch (Exception excp)
            {
               Log.Write($"Exception in InstallaIQuoteLiveUpdate: {excp.Message}", LogFileLevel.VeryHigh, "IQuoteLiveUpdateInstaller", "InstallaIQuoteLiveUpdate");
               return false;
            }

         }
         catch (Exception excp)
         {
            Log.Write($"Exception in InstallaIQuoteLiveUpdate: {excp.Message}", LogFileLevel.VeryHigh, "IQuoteLiveUpdateInstaller", "InstallaIQuoteLiveUpdate");
            return false;
         }
         Log.Write("Ending InstallaIQuoteLiveUpdate", LogFileLevel.High, "IQuoteLiveUpdateInstaller", "InstallaIQuoteLiveUpdate");
         return true;
      }






      /// <summary>
      /// Starts the installed exe with /Silent and returns without waiting, so true means only that
      /// Process.Start did not throw, not that the helper finished its work.
      /// </summary>
      public static bool RunIQuoteLiveUpdate()
      {
         Log.Write("Starting RunIQuoteLiveUpdate", LogFileLevel.High, "IQuoteLiveUpdateInstaller", "RunIQuoteLiveUpdate");
         try
         {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Path.Combine(SetupOptions.PercorsoProgrammaLiveUpdate, "iQuoteLiveUpdate.exe"), "/Silent"));
         }
         catch (Exception excp)
         {
            Log.Write($"Exception in RunIQuoteLiveUpdate: {excp.Message}", LogFileLevel.VeryHigh, "IQuoteLiveUpdateInstaller", "RunIQuoteLiveUpdate");
            return false;

         }

         Log.Write("Ending RunIQuoteLiveUpdate", LogFileLevel.High, "IQuoteLiveUpdateInstaller", "RunIQuoteLiveUpdate");
         return true;
      }








      /// <summary>
      /// Opens the product key read-only; true needs the key, a Path value and iQuoteLiveUpdate.exe
      /// inside that folder, so a registered folder that was deleted by hand reports false.
      /// </summary>
      public static bool CheckLiveUpdateInstallazione()
      {
         Log.Write($"Starting CheckLiveUpdateInstallazione", LogFileLevel.Normal, "iQuoteLiveUpdateInstaller", "CheckLiveUpdateInstallazione");

         using (RegistryKey rkconfig = Registry.LocalMachine.OpenSubKey("Software\\Dranedex Consulting\\iQuoteLiveUpdate"))
         {
            if (rkconfig != null)
            {
               object path = rkconfig.GetValue("Path");
               if (path != null)
               {
                  if (File.Exists(Path.Combine(path.ToString(), "iQuoteLiveUpdate.exe")))
                  {
                     Log.Write($"Ending CheckLiveUpdateInstallazione", LogFileLevel.Normal, "iQuoteLiveUpdateInstaller", "CheckLiveUpdateInstallazione");
                     return true;
                  }
               }
            }
         }
         Log.Write($"Ending CheckLiveUpdateInstallazione", LogFileLevel.Normal, "iQuoteLiveUpdateInstaller", "CheckLiveUpdateInstallazione");
         return false;
      }




      /// <summary>
      /// Everything is driven by the registered Path: with no key or no value, path stays empty and
      /// nothing is removed, including the shortcut and the registry entries.
      /// </summary>
      public static void UninstallLiveUpdate()
      {
         Log.Write("Starting UninstallLiveUpdate", LogFileLevel.High, "IQuoteLiveUpdateInstaller", "UninstallLiveUpdate");
         string path = "";
         using (RegistryKey rkconfig = Registry.LocalMachine.OpenSubKey("Software\\Dranedex Consulting\\iQuoteLiveUpdate"))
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
         if (path != "")
         {
            Utilities.DeleteRegistryKey("iQuoteLiveUpdate");
            // Guid.Parse throws FormatException when Program.UninstallerLiveUpdate is not a GUID
            // string, and nothing here catches it.
            Utilities.DeleteUnistallRegistryKey(Guid.Parse(Program.UninstallerLiveUpdate));
            Utilities.DeleteShortcutForAllUsers("iQuote LiveUpdate");

            // A helper still running, or a folder already removed by hand, makes the delete
            // throw; that is logged and the uninstall goes on.
            try
            {
               Directory.Delete(path, true);
            }
            catch (Exception ex)
            {
               Log.Write($"Exception in UninstallLiveUpdate: {ex.Message}", LogFileLevel.VeryHigh, "IQuoteLiveUpdateInstaller", "UninstallLiveUpdate");
            }
            if (Directory.GetFiles(Path.GetDirectoryName(path), "*.*", SearchOption.AllDirectories).Where(a=>!a.Contains("Uninstall")).Count() == 0)
            {
               Directory.Delete(Path.GetDirectoryName(path), true);
            }

         }
         Log.Write("Ending UninstallLiveUpdate", LogFileLevel.High, "IQuoteLiveUpdateInstaller", "UninstallLiveUpdate");
      }

   }
}
