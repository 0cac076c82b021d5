/*
 * Does all its work from the Shown event on the UI thread. SetStatus calls Application.DoEvents so
 * the label repaints between the blocking FTP and unzip steps, and the form then closes itself.
 * Prepare first stores snapshots of the local .iqz files and the server listing in
 * Program.ListaIqzOnLocal and Program.ListaIqzOnServer, which stay there afterwards. It then goes
 * through the requested packages in order, downloading each one when needed and unpacking it.
 * Every FTP request is built by Request, which applies passive mode and the proxy settings from
 * Program.
 */
using iQuoteSetup.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace iQuoteSetup
{
    /// <summary>
    /// Brings the packages (.iqz) from the FTP server at Program.RemoteDataPath into the local
    /// package folder and unpacks them into Program.TempFolder. With no files it only lists the
    /// packages on the server and in the local folder; with unzip false it only downloads. It does
    /// its work once it is shown, then closes itself and leaves the outcome in ReturnCode.
    /// </summary>
    public partial class PrepareForm : Form
    {
        /// <summary>
        /// Names are compared with ==, so they must match the server and local file names exactly,
        /// including case.
        /// </summary>
        private readonly List<string> files;
        private readonly bool unzip;

        /// <summary>
        /// Stays Undefined until Prepare returns, so reading it without showing the form gives a
        /// value that is not Ok.
        /// </summary>
        public ReturnCode ReturnCode { get; private set; } = ReturnCode.Undefined;

        public PrepareForm(List<string> files, bool unzip)
        {
            Log.Write("Starting PrepareForm Constructor", LogFileLevel.Normal, "PrepareForm", "PrepareForm");
            InitializeComponent();
            this.files = files;
            this.unzip = unzip;
            Log.Write("Ending PrepareForm Constructor", LogFileLevel.Normal, "PrepareForm", "PrepareForm");
        }

        /// <summary>
        /// Shown fires after the form first appears, so the dialog is visible during the work;
        /// Close ends the caller's ShowDialog.
        /// </summary>
        private void PrepareForm_Shown(object sender, EventArgs e)
        {
            ReturnCode = Prepare();
            Log.Write($"PrepareForm ReturnCode: {ReturnCode}", LogFileLevel.High, "PrepareForm", "PrepareForm_Shown");
            Close();
        }

        private void SetStatus(string text)
        {
            lblStatus.Text = text;
            // Without DoEvents the label would not repaint until the UI thread was free again.
            Application.DoEvents();
        }

        private ReturnCode Prepare()
        {
            SetStatus("Checking the packages...");
            Directory.CreateDirectory(Program.localIqzPath);
            // The tuple is converted to the element type of Program.ListaIqzOnLocal, whose fields
            // are read below as file, size, time and path.
            Program.ListaIqzOnLocal = Directory.GetFiles(Program.localIqzPath, "*.iqz").Select(f => new FileInfo(f))
                .Select(fi => (fi.Name, fi.Length, fi.LastWriteTime, fi.FullName)).ToList();
            try
            {
                Program.ListaIqzOnServer = ListServer();
            }
            catch (Exception ex)
            {
                Log.Write($"Exception listing {Program.RemoteDataPath}: {ex.Message}", LogFileLevel.VeryHigh, "PrepareForm", "Prepare");
                // A null list marks the server as unreachable; below, ?. then treats every package
                // as absent from the server.
                Program.ListaIqzOnServer = null;
                // Unpacking can go on offline with the local packages; listing and downloading can't.
                if (files == null || !unzip)
                    return ReturnCode.FtpDownloadError;
            }
            Log.Write($"Packages on server: {Program.ListaIqzOnServer?.Count ?? 0}, local: {Program.ListaIqzOnLocal.Count}", LogFileLevel.High, "PrepareForm", "Prepare");

            foreach (string file in files ?? new List<string>())
            {
                // ?? default turns a null list into a tuple whose file is null, the same result as
                // a name the server lacks.
                var remote = Program.ListaIqzOnServer?.FirstOrDefault(a => a.file == file) ?? default;
                var local = Program.ListaIqzOnLocal.FirstOrDefault(a => a.file == file);
                string localPath = Path.Combine(Program.localIqzPath, file);

                // Downloads when the server has the file and the local copy is missing, differs in
                // size or is older. For example, both 1,200 bytes with the server at 10:00 and the
                // local copy at 09:00 triggers a download; equal sizes with the local copy newer
                // skips it.
                if (remote.file != null && (local.file == null || local.size != remote.size || remote.time > local.time))
                {
                    try
                    {
                        SetStatus($"Downloading {file}...");
                        // File.Create replaces any existing local copy of the package.
                        using (var response = Request(remote.path, WebRequestMethods.Ftp.DownloadFile).GetResponse())
                        using (var stream = response.GetResponseStream())
                        using (var output = File.Create(localPath))
                            stream.CopyTo(output);
                    }
                    catch (Exception ex)
                    {
                        Log.Write($"Exception downloading {file}: {ex.Message}", LogFileLevel.VeryHigh, "PrepareForm", "Prepare");
                        return ReturnCode.FtpDownloadError;
                    }
                }
                else if (local.file == null)
                {
                    // Download only fetches what the server holds; an install needs every package.
                    if (!unzip)
                        continue;
                    Log.Write($"Package {file} is neither on the server nor in {Program.localIqzPath}", LogFileLevel.VeryHigh, "PrepareForm", "Prepare");
                    return ReturnCode.FtpDownloadError;
                }

                // When the download was skipped, the existing local package is unpacked; a package
                // found in neither place never gets here.
                if (unzip)
                {
                    try
                    {
                        SetStatus($"Unpacking {file}...");
                        Unzip(localPath);
                    }
                    catch (Exception ex)
                    {
                        Log.Write($"Exception unpacking {file}: {ex.Message}", LogFileLevel.VeryHigh, "PrepareForm", "Prepare");
                        return ReturnCode.UnzipFilesError;
                    }
                }
            }
            // Also returned for a null or empty file list, when only the two listings were
            // refreshed.
            return ReturnCode.Ok;
        }

        /// <summary>
        /// Sends one ListDirectory request for the names, then one GetFileSize and one
        /// GetDateTimestamp request per package, so n packages cost 2n+1 requests. Any failure
        /// throws to Prepare.
        /// </summary>
        private static List<(string file, long size, DateTime time, string path)> ListServer()
        {
            var names = new List<string>();
            using (var response = Request(Program.RemoteDataPath, WebRequestMethods.Ftp.ListDirectory).GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                string line;
                // Only .iqz names are kept, in any letter case; GetFileName drops any folder
                // prefix on a listed line.
                while ((line = reader.ReadLine()) != null)
                    if (line.EndsWith(".iqz", StringComparison.OrdinalIgnoreCase))
                        names.Add(Path.GetFileName(line));
            }

            var list = new List<(string file, long size, DateTime time, string path)>();
            foreach (string name in names)
            {
                string path = Program.RemoteDataPath.TrimEnd('/') + "/" + name;
                long size;
                DateTime time;
                using (var response = (FtpWebResponse)Request(path, WebRequestMethods.Ftp.GetFileSize).GetResponse())
                    size = response.ContentLength;
                using (var response = (FtpWebResponse)Request(path, WebRequestMethods.Ftp.GetDateTimestamp).GetResponse())
                    time = response.LastModified;
                list.Add((name, size, time, path));
            }
            return list;
        }

        private static FtpWebRequest Request(string uri, string method)
        {
            var request = (FtpWebRequest)WebRequest.Create(uri);
            request.Method = method;
            request.UseBinary = true;
            request.UsePassive = Program.UseFtpPassiveMode;
            // With UseProxy false, Proxy is set to null so no proxy is used. With UseProxy true
            // and UseDefaultProxy true, the default proxy that WebRequest assigned stays in place.
            if (!Program.ServerProxy.UseProxy)
            {
                request.Proxy = null;
            }
            else
            {
                if (!Program.ServerProxy.UseDefaultProxy)
                    request.Proxy = new WebProxy(Program.ServerProxy.ProxyServer, Program.ServerProxy.ProxyServerPort);
                // Credentials are set on whichever proxy is in effect, default or explicit.
                if (Program.ServerProxy.RequiresAuthentication)
                    request.Proxy.Credentials = new NetworkCredential(Program.ServerProxy.Username, Program.ServerProxy.Password);
            }
            return request;
        }

        /// <summary>
        /// Unpacks the package's folders under Program.TempFolder, overwriting what is there.
        /// </summary>
        private static void Unzip(string package)
        {
            using (ZipArchive zip = ZipFile.OpenRead(package))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    // Entries keep their folder paths relative to Program.TempFolder, which is how
                    // callers find Setup\iQuoteWin or Third Parts.
                    string target = Path.Combine(Program.TempFolder, entry.FullName);
                    // An entry with an empty Name is a folder entry, so it is created rather than
                    // extracted.
                    if (entry.Name == "")
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    // The parent folder is created because a zip need not list its folders as
                    // separate entries.
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
            }
        }
    }
}
