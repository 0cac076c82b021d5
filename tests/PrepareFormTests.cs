/*
 * Runs PrepareForm as a modal dialog against the test package server. With no file list it fetches
 * the server's package list into Program.ListaIqzOnServer. With a list it copies each named
 * package into Program.localIqzPath and, when unzip is true, unpacks it into Program.TempFolder.
 * Its ReturnCode tells success, a download failure or an unpack failure.
 */
using iQuoteSetup.Enums;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace iQuoteSetup.Tests
{
    /// <summary>
    /// Package listing, download and unpacking against the stand-in package server.
    /// </summary>
    public class PrepareFormTests
    {
        public PrepareFormTests() => TestEnvironment.Prepare();

        /// <summary>
        /// ShowDialog blocks until the form finishes its work and closes itself; ReturnCode is read
        /// before the form is disposed.
        /// </summary>
        static ReturnCode Run(List<string> files, bool unzip)
        {
            using (PrepareForm form = new PrepareForm(files, unzip))
            {
                form.ShowDialog();
                return form.ReturnCode;
            }
        }

        [Fact]
        public void ListsFetchesAndUnpacksAPackage()
        {
            Assert.Equal(ReturnCode.Ok, Run(null, true));
            Assert.Contains(Program.ListaIqzOnServer, a => a.file == "Setup_iQuoteCad_AutoCAD_x64_R2024.iqz" && a.size > 0);

            // Deleting the local copy forces a download; Data_Server.iqz then unpacks under
            // TempFolder/Data/Server.
            File.Delete(Path.Combine(Program.localIqzPath, "Data_Server.iqz"));
            Assert.Equal(ReturnCode.Ok, Run(new List<string> { "Data_Server.iqz" }, true));
            Assert.True(File.Exists(Path.Combine(Program.localIqzPath, "Data_Server.iqz")));
            Assert.True(File.Exists(Path.Combine(Program.TempFolder, "Data", "Server", "Library", "library.xml")));
        }

        [Fact]
        public void AdvancedFetchesWithoutUnpackingAndSkipsWhatTheServerLacks()
        {
            // The WebDeploy package must now be downloaded; Data_Database.iqz exists nowhere, yet
            // the run still returns Ok; and with unzip false the emptied temporary folder stays
            // empty.
            File.Delete(Path.Combine(Program.localIqzPath, "Third Parts_WebDeploy.iqz"));
            Directory.Delete(Program.TempFolder, true);
            Directory.CreateDirectory(Program.TempFolder);

            Assert.Equal(ReturnCode.Ok, Run(new List<string> { "Data_Database.iqz", "Third Parts_WebDeploy.iqz" }, false));
            Assert.True(File.Exists(Path.Combine(Program.localIqzPath, "Third Parts_WebDeploy.iqz")));
            Assert.False(File.Exists(Path.Combine(Program.localIqzPath, "Data_Database.iqz")));
            Assert.Empty(Directory.GetFileSystemEntries(Program.TempFolder));
        }

        [Fact]
        public void APackageNowhereToBeFoundIsADownloadError()
        {
            Assert.Equal(ReturnCode.FtpDownloadError, Run(new List<string> { "Setup_iQuoteBackOffice.iqz" }, true));
        }

        [Fact]
        public void AServerThatCantBeReachedIsADownloadErrorUnlessLocalPackagesServe()
        {
            Assert.Equal(ReturnCode.Ok, Run(new List<string> { "Data_Server.iqz" }, true));
            // Nothing answers on port 1 of the local host, so listing fails, while a package
            // already copied locally still gives Ok.
            Program.RemoteDataPath = "ftp://127.0.0.1:1/";
            Assert.Equal(ReturnCode.FtpDownloadError, Run(null, true));
            Assert.Equal(ReturnCode.Ok, Run(new List<string> { "Data_Server.iqz" }, true));
        }

        [Fact]
        public void APackageThatIsNoZipIsAnUnzipError()
        {
            Directory.CreateDirectory(Program.localIqzPath);
            // Plain text under the package extension must fail at unpacking, not at download.
            File.WriteAllText(Path.Combine(Program.localIqzPath, "Setup_Broken.iqz"), "not a zip");
            Assert.Equal(ReturnCode.UnzipFilesError, Run(new List<string> { "Setup_Broken.iqz" }, true));
        }
    }
}
