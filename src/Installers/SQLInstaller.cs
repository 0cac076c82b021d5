/*
 * Sets up the local SQL Server instance named iQuote and its database for the installer.
 * InstallSQLInstance tests whether the master database answers and, if not, extracts and runs the
 * SQL Server Express setup, then polls until a connection succeeds. InstallDB restores the iQuote
 * database from a backup only when that database cannot be opened, stopping IIS while it works.
 * AddAppPoolUser and SalvaPreferenzeUtente then work inside that database, so they need it to
 * exist first. When Program.SkipSQLInstallation is set, the check methods, AddAppPoolUser and
 * SalvaPreferenzeUtente return true without contacting SQL Server. The public methods catch
 * exceptions, log them and return false instead of throwing.
 */
using iQuoteSetup.Enums;
using iQuoteSetup.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace iQuoteSetup.Installers
{
    public static class SQLInstaller
    {
        /// <summary>
        /// Both strings use Windows integrated security against the named instance on localhost.
        /// The master catalog serves the instance check, database creation and restore, because the
        /// iQuote catalog may not exist yet.
        /// </summary>
        private const string MASTERDB_CONNECTION = @"data source=localhost\iQuote;initial catalog=Master;integrated security=True;";
        private const string IQUOTEDB_CONNECTION = @"data source=localhost\iQuote;initial catalog=iQuote;integrated security=True;";

        /// <summary>
        /// Blocks on a modal PrepareForm that prepares a single archive. Any result but Ok becomes
        /// an exception, which the caller's catch turns into a false return.
        /// </summary>
        private static void ExtractIQZ(string nomefile)
        {
            PrepareForm prepareForm = new PrepareForm(new List<string> { nomefile }, true);
            prepareForm.StartPosition = FormStartPosition.CenterParent;
            prepareForm.ShowDialog();
            // The result code is read before Dispose, because the form is no longer used after
            // that.
            ReturnCode returnCode = prepareForm.ReturnCode;
            prepareForm.Dispose();

            if (returnCode != ReturnCode.Ok)
            {
                throw new Exception($"GetNecessaryData of {nomefile} Error: Return Code {returnCode}");
            }
        }

        /// <summary>
        /// Runs the command through cmd.exe /c, so one string can carry a quoted executable path
        /// followed by its switches. The exit code is only logged. Callers judge success by a later
        /// connection check, such as WaitForSql or CheckDBInstance.
        /// </summary>
        private static void RunProcess(string command, string callerMethod)
        {
            Log.Write($"Process Start: {command}", LogFileLevel.High, "SQLInstaller", callerMethod);

            ProcessStartInfo psi = new ProcessStartInfo("cmd.exe", "/c " + command);
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.Verb = "runas";
            psi.CreateNoWindow = Program.HideInstallerWindow;

            using (Process process = Process.Start(psi))
            {
                // Blocks the calling thread until the command finishes. When called from the UI
                // thread, the UI does not respond meanwhile.
                process.WaitForExit();
                Log.Write($"Process ExitCode: {process.ExitCode}", LogFileLevel.High, "SQLInstaller", callerMethod);
            }
        }

        /// <summary>
        /// Polls CheckSQLInstance every 3 seconds and returns true at the first success. With the
        /// default 300 seconds, that is at most about 100 attempts. The time each connection
        /// attempt takes also counts toward the limit.
        /// </summary>
        private static bool WaitForSql(int timeoutSeconds = 300)
        {
            DateTime start = DateTime.Now;
            while ((DateTime.Now - start).TotalSeconds < timeoutSeconds)
            {
                if (CheckSQLInstance()) return true;
                Thread.Sleep(3000);
            }
            return false;
        }

        /// <summary>
        /// The instance counts as present when a connection to master opens. Only SqlException is
        /// caught, so any other exception reaches the caller. With the skip flag set, it reports
        /// true, so InstallSQLInstance installs nothing.
        /// </summary>
        private static bool CheckSQLInstance()
        {
            Log.Write("Starting CheckSQLInstance", LogFileLevel.High, "SQLInstaller", "CheckSQLInstance");
            if (Program.SkipSQLInstallation)
            {
                Log.Write("Aborting CheckSQLInstance", LogFileLevel.High, "SQLInstaller", "CheckSQLInstance");
                return true;
            }

            using SqlConnection conn = new SqlConnection(MASTERDB_CONNECTION);
            try
            {
                conn.Open();
            }
            catch (SqlException e)
            {
                Log.Write($"Exception in CheckSQLInstance: {e.Message}", LogFileLevel.VeryHigh, "SQLInstaller", "CheckSQLInstance");
                return false;
            }

            Log.Write("Ending CheckSQLInstance", LogFileLevel.High, "SQLInstaller", "CheckSQLInstance");
            return true;
        }

        /// <summary>
        /// Flow: check, extract the archive, run the installer, wait for the instance. If the
        /// instance already answers, the method returns before extracting anything.
        /// </summary>
        public static bool InstallSQLInstance(bool is64)
        {
            Log.Write("Starting InstallSQLInstance", LogFileLevel.High, "SQLInstaller", "InstallSQLInstance");

            try
            {
                if (CheckSQLInstance())
                {
                    Log.Write("Ending InstallSQLInstance", LogFileLevel.High, "SQLInstaller", "InstallSQLInstance");
                    return true;
                }

                ExtractIQZ("Third Parts_SQL2025.iqz");

                // The archive unpacks under Program.TempFolder, and this path expects the
                // installer in its "Third Parts" subfolder.
                string sqlPath = Path.Combine(Program.TempFolder, "Third Parts", "SQLEXPR_x64_ENU_2025.exe");

                string installString = "";
                // /Q runs SQL Server setup with no UI at all, and /QS shows progress without
                // asking for input. Both create instance IQUOTE, which the connection strings
                // reach as localhost\iQuote, since instance names are not case-sensitive.
                if (Program.HideInstallerWindow)
                {
                    installString = $"\"{sqlPath}\" /Q /ACTION=Install /INSTANCENAME=IQUOTE /INSTANCEID=iQuote /FEATURES=SQL /UpdateEnabled=FALSE /SQMREPORTING=1 /IACCEPTSQLSERVERLICENSETERMS";
                }
                else
                {
                    installString = $"\"{sqlPath}\" /QS /ACTION=Install /INSTANCENAME=IQUOTE /INSTANCEID=iQuote /FEATURES=SQL /UpdateEnabled=FALSE /SQMREPORTING=1 /IACCEPTSQLSERVERLICENSETERMS";
                }

                RunProcess(installString, "InstallSQLInstance");

                // The installer's exit code is not used here. The instance counts as ready only
                // when a connection succeeds within the wait.
                if (!WaitForSql())
                {
                    Log.Write("Ending InstallSQLInstance", LogFileLevel.High, "SQLInstaller", "InstallSQLInstance");
                    return false;
                }
            }
            catch (Exception e)
            {
                Log.Write($"Exception in InstallSQLInstance: {e.Message}", LogFileLevel.High, "SQLInstaller", "InstallSQLInstance");
                return false;
            }

            Log.Write("Ending InstallSQLInstance", LogFileLevel.High, "SQLInstaller", "InstallSQLInstance");
            return true;
        }

        /// <summary>
        /// Opening a connection with initial catalog iQuote fails when that database does not exist
        /// or cannot be reached. A success therefore tells InstallDB to leave an existing database
        /// untouched, so a rerun of the setup restores nothing over it.
        /// </summary>
        private static bool CheckDBInstance()
        {
            Log.Write("Starting CheckDBInstance", LogFileLevel.High, "SQLInstaller", "CheckDBInstance");
            if (Program.SkipSQLInstallation)
            {
                Log.Write("Aborting CheckDBInstance", LogFileLevel.High, "SQLInstaller", "CheckDBInstance");
                return true;
            }

            using SqlConnection conn = new SqlConnection(IQUOTEDB_CONNECTION);
            try
            {
                conn.Open();
            }
            catch (SqlException e)
            {
                Log.Write($"Exception in CheckDBInstance: {e.Message}", LogFileLevel.High, "SQLInstaller", "CheckDBInstance");
                return false;
            }

            Log.Write("Ending CheckDBInstance", LogFileLevel.High, "SQLInstaller", "CheckDBInstance");
            return true;
        }

        /// <summary>
        /// dataBackupFile is a file name inside Data\Database under Program.TempFolder, where
        /// Data_DataBase.iqz is extracted.
        /// </summary>
        public static bool InstallDB(string dataBackupFile)
        {
            Log.Write("Starting InstallDB", LogFileLevel.High, "SQLInstaller", "InstallDB");

            try
            {
                // This early return skips the "Ending InstallDB" log entry.
                if (CheckDBInstance()) return true;

                // Extract database backup
                PrepareForm prepareForm = new PrepareForm(new List<string> { "Data_DataBase.iqz" }, true);
                prepareForm.StartPosition = FormStartPosition.CenterParent;
                prepareForm.ShowDialog();
                ReturnCode returnCode = prepareForm.ReturnCode;
                prepareForm.Dispose();

                if (returnCode != ReturnCode.Ok)
                {
                    Log.Write($"GetNecessaryData of Data_DataBase.iqz Error: Return Code {returnCode}", LogFileLevel.VeryHigh, "Program", "Main");
                    Application.DoEvents();
                    return false;
                }

                string dbBackupPath = Path.Combine(Program.TempFolder, "Data", "Database");

                // Stop IIS
                RunProcess("iisreset /stop", "InstallDB");

                using SqlConnection conn = new SqlConnection(MASTERDB_CONNECTION);
                // IIS has been stopped just before this connection opens. IIS is started again
                // only in the finally around the restore below.
                conn.Open();

                string backupFileLocation = Path.Combine(dbBackupPath, dataBackupFile);

                // CREATE DATABASE makes an empty iQuote database, so that sys.master_files reports
                // the data and log file paths SQL Server picked. Those paths become the MOVE
                // targets of the restore.
                const string CREATE_DATABASE_QUERY = "CREATE DATABASE iQuote";
                const string SELECT_LOCATION_QUERY = "SELECT name, physical_name AS current_file_location FROM sys.master_files where name = 'iquote' OR name = 'iquote_LOG'";

                SqlCommand createCommand = new SqlCommand(CREATE_DATABASE_QUERY, conn);
                createCommand.CommandTimeout = 60;

                SqlCommand selectLocationCommand = new SqlCommand(SELECT_LOCATION_QUERY, conn);
                selectLocationCommand.CommandTimeout = 60;

                try
                {
                    Log.Write($"Executing Query: {createCommand.CommandText}", LogFileLevel.High, "SQLInstaller", "InstallDB");
                    // A failure here, for example because the database already exists, is logged
                    // and the method continues.
                    createCommand.ExecuteNonQuery();
                    Log.Write($"Query Finished", LogFileLevel.Normal);
                }
                catch (Exception e)
                {
                    Log.Write($"Exception in InstallDB: {e.Message}", LogFileLevel.High, "SQLInstaller", "InstallDB");
                }

                Log.Write($"Executing Query: {selectLocationCommand.CommandText}", LogFileLevel.High, "SQLInstaller", "InstallDB");

                string iquoteDbLocation = "";
                string iquoteLogLocation = "";

                // A row named iQuote, in any letter case, gives the data file path. Every other
                // row, meaning iquote_LOG, gives the log path. With no rows, both paths stay empty
                // strings.
                SqlDataReader reader = selectLocationCommand.ExecuteReader();
                while (reader.Read())
                {
                    if (reader["name"].ToString().Equals("iQuote", StringComparison.OrdinalIgnoreCase))
                    {
                        iquoteDbLocation = reader["current_file_location"].ToString();
                    }
                    else
                    {
                        iquoteLogLocation = reader["current_file_location"].ToString();
                    }
                }
                // The reader is closed before the next command runs on the same connection,
                // because a connection without MARS allows only one open reader.
                reader.Close();

                Log.Write($"Query Finished", LogFileLevel.Normal);

                String SET_SINGLE_USER_QUERY = "ALTER DATABASE iQuote SET SINGLE_USER WITH ROLLBACK IMMEDIATE";
                // Single quotes are doubled to keep the literal intact: D:\Team's data\x.bak
                // becomes 'D:\Team''s data\x.bak'. REPLACE overwrites the database, STATS = 10
                // reports progress every 10 percent, and the logical names iQuote and iQuote_log
                // must match the logical file names stored in the backup.
                string RESTORE_DATABASE_QUERY = $"RESTORE DATABASE iQuote FROM DISK = '{backupFileLocation.Replace("'", "''")}' WITH NOUNLOAD, REPLACE, STATS = 10, MOVE 'iQuote' TO '{iquoteDbLocation.Replace("'", "''")}', MOVE 'iQuote_log' TO '{iquoteLogLocation.Replace("'", "''")}'";
                String SET_MULTI_USER_QUERY = "ALTER DATABASE iQuote SET MULTI_USER WITH ROLLBACK IMMEDIATE";

                SqlCommand singleUserCommand = new SqlCommand(SET_SINGLE_USER_QUERY, conn);
                singleUserCommand.CommandTimeout = 60;

                SqlCommand restoreCommand = new SqlCommand(RESTORE_DATABASE_QUERY, conn);
                // The 60-second CommandTimeout applies to the restore too, so a restore running
                // longer than that raises a timeout exception.
                restoreCommand.CommandTimeout = 60;

                SqlCommand multiUserCommand = new SqlCommand(SET_MULTI_USER_QUERY, conn);
                multiUserCommand.CommandTimeout = 60;

                // Records whether single-user mode was set, so the switch back to multi-user runs
                // only in that case.
                bool restoreNeeded = false;

                try
                {
                    Log.Write($"Executing Query: {singleUserCommand.CommandText}", LogFileLevel.High, "SQLInstaller", "InstallDB");
                    // SINGLE_USER WITH ROLLBACK IMMEDIATE rolls back and disconnects other
                    // sessions, so the restore can get the exclusive access it needs.
                    singleUserCommand.ExecuteNonQuery();
                    Log.Write($"Query Finished", LogFileLevel.Normal);
                    restoreNeeded = true;
                }
                catch (Exception e)
                {
                    Log.Write($"Exception in InstallDB: {e.Message}", LogFileLevel.High, "SQLInstaller", "InstallDB");
                }

                Log.Write($"Executing Query: {restoreCommand.CommandText}", LogFileLevel.High, "SQLInstaller", "InstallDB");
                // A failed restore still goes to the outer catch, but only after the finally
                // below has put the database back in multi-user mode, closed the connection and
                // restarted IIS.
                try
                {
                    restoreCommand.ExecuteNonQuery();
                    Log.Write($"Query Finished", LogFileLevel.Normal);
                }
                finally
                {
                    if (restoreNeeded)
                    {
                        try
                        {
                            Log.Write($"Executing Query: {multiUserCommand.CommandText}", LogFileLevel.High, "SQLInstaller", "InstallDB");
                            // A failure here is only logged, so that closing the connection and
                            // restarting IIS still happen.
                            multiUserCommand.ExecuteNonQuery();
                            Log.Write($"Query Finished", LogFileLevel.Normal);
                        }
                        catch (Exception e)
                        {
                            Log.Write($"Exception in InstallDB: {e.Message}", LogFileLevel.High, "SQLInstaller", "InstallDB");
                        }
                    }

                    // Closing the connection before iisreset /start means the installer's own
                    // session no longer holds the database.
                    conn.Close();

                    // Start IIS
                    RunProcess("iisreset /start", "InstallDB");
                }

                // The restore is confirmed by opening the iQuote catalog again. A failed open
                // returns false even though the restore command raised no error.
                if (!CheckDBInstance())
                {
                    Log.Write("Ending InstallDB", LogFileLevel.High, "SQLInstaller", "InstallDB");
                    return false;
                }
            }
            catch (Exception e)
            {
                Log.Write($"Exception in InstallDB: {e.Message}", LogFileLevel.High, "SQLInstaller", "InstallDB");
                return false;
            }

            Log.Write("Ending InstallDB", LogFileLevel.High, "SQLInstaller", "InstallDB");
            return true;
        }

        /// <summary>
        /// Creates a Windows login for the DefaultAppPool identity, with a user in the iQuote
        /// database that owns it (db_owner, not a server role), but only if no server principal
        /// with that name exists yet, so a repeated run does not try to create a duplicate login.
        /// </summary>
        public static bool AddAppPoolUser()
        {
            Log.Write("Starting AddAppPoolUser", LogFileLevel.High, "SQLInstaller", "AddAppPoolUser");

            if (Program.SkipSQLInstallation)
            {
                Log.Write("Aborting AddAppPoolUser", LogFileLevel.High, "SQLInstaller", "AddAppPoolUser");
                return true;
            }

            try
            {
                // The doubled backslash is C# escaping, so SQL Server compares against IIS
                // APPPOOL\DefaultAppPool with a single backslash.
                string checkQuery = "select count(*) cnt from sys.server_principals Where name = 'IIS APPPOOL\\DefaultAppPool'";
                using SqlConnection conn = new SqlConnection(MASTERDB_CONNECTION);
                conn.Open();

                SqlCommand cmd = new SqlCommand(checkQuery, conn);
                SqlDataReader reader = cmd.ExecuteReader();

                bool loginFound = false;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // count(*) returns exactly one row. A value above 0 means the login
                        // already exists.
                        if (reader.GetInt32(reader.GetOrdinal("cnt")) > 0)
                        {
                            loginFound = true;
                            break;
                        }
                    }
                }
                reader.Close();
                cmd.Dispose();

                if (!loginFound)
                {
                    // The batch creates the login from the Windows identity, switches to iQuote
                    // with use, creates a user mapped to that login and adds it to db_owner. The
                    // use statement applies to the rest of the batch.
                    string query = "create login[IIS APPPOOL\\DefaultAppPool] from Windows; use iQuote; create user [IIS APPPOOL\\DefaultAppPool] for login [IIS APPPOOL\\DefaultAppPool]; exec sp_addrolemember N'db_owner', N'IIS APPPOOL\\DefaultAppPool'";

                    // The same command object is reused for the creation batch by replacing its
                    // text.
                    cmd.CommandText = query;
                    Log.Write($"Execute Query: {query}", LogFileLevel.High, "SQLInstaller", "AddAppPoolUser");

                    cmd.ExecuteNonQuery();

                    Log.Write("Finished Query", LogFileLevel.High, "SQLInstaller", "AddAppPoolUser");
                    cmd.Dispose();
                }

                conn.Close();
            }
            catch (Exception e)
            {
                Log.Write($"Exception in AddAppPoolUser: {e.Message}", LogFileLevel.VeryHigh, "SQLInstaller", "AddAppPoolUser");
                return false;
            }

            Log.Write("Ending AddAppPoolUser", LogFileLevel.High, "SQLInstaller", "AddAppPoolUser");
            return true;
        }

        /// <summary>
        /// Works on the global preference rows, those whose Utente_Id is null. Of the four keys
        /// LibraryPath, AttachmentsPath, TipoServer and ListaLingueDownload, the rows found get new
        /// values and the missing keys get new rows, all from SetupOptions and Program.
        /// </summary>
        public static bool SalvaPreferenzeUtente()
        {
            Log.Write("Starting SalvaPreferenzeUtente", LogFileLevel.High, "SQLInstaller", "SalvaPreferenzeUtente");

            if (Program.SkipSQLInstallation)
            {
                Log.Write("Aborting SalvaPreferenzeUtente", LogFileLevel.High, "SQLInstaller", "SalvaPreferenzeUtente");
                return true;
            }

            try
            {
                List<PreferenzeUtente> listaDaAggiungere = new List<PreferenzeUtente>();
                List<PreferenzeUtente> listaDaAggiornare = new List<PreferenzeUtente>();

                using SqlConnection conn = new SqlConnection(IQUOTEDB_CONNECTION);
                conn.Open();
                SqlCommand cmd = new SqlCommand("select * from PreferenzeUtente where Utente_Id is null", conn);
                SqlDataReader reader = cmd.ExecuteReader();

                PreferenzeUtente preferenzaTrovata;

                string[] listaChiaviDaAggiornare = { "LibraryPath", "TipoServer", "AttachmentsPath", "ListaLingueDownload" };
                // With the lists shown, no key is in both, so each of the four keys found is
                // updated.
                string[] listaChiaviEscluse = { "DbVersion", "Valuta" };

                bool libraryAggiunta = false;
                bool attachmentAggiunto = false;
                bool serverAggiunto = false;
                bool lingueAggiunte = false;

                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        preferenzaTrovata = new PreferenzeUtente();
                        preferenzaTrovata.Id = reader.GetGuid(reader.GetOrdinal("Id"));
                        preferenzaTrovata.Chiave = reader.GetString(reader.GetOrdinal("Chiave"));
                        // GetString throws on a NULL Valore. The outer catch then makes the whole
                        // method return false.
                        preferenzaTrovata.Valore = reader.GetString(reader.GetOrdinal("Valore"));

                        // Contains on a string array compares with exact case. A stored key
                        // "libraryPath" would not match, so a separate "LibraryPath" row would be
                        // inserted.
                        if (listaChiaviDaAggiornare.Contains(preferenzaTrovata.Chiave) && !listaChiaviEscluse.Contains(preferenzaTrovata.Chiave))
                        {
                            // The list holds the same object, so the Valore assigned in the switch
                            // below is what the update writes.
                            listaDaAggiornare.Add(preferenzaTrovata);

                            switch (preferenzaTrovata.Chiave)
                            {
                                case "LibraryPath":
                                    libraryAggiunta = true;
                                    preferenzaTrovata.Valore = SetupOptions.LibraryPathServer;
                                    break;

                                case "AttachmentsPath":
                                    attachmentAggiunto = true;
                                    preferenzaTrovata.Valore = SetupOptions.PrivateAttachmentsPath;
                                    break;

                                case "TipoServer":
                                    serverAggiunto = true;
                                    // The server type is stored as text produced by ToString.
                                    preferenzaTrovata.Valore = SetupOptions.TipoServer.ToString();
                                    break;

                                case "ListaLingueDownload":
                                    lingueAggiunte = true;
                                    preferenzaTrovata.Valore = Program.DefaultLanguageInstalled;
                                    break;
                            }
                        }
                    }
                }
                reader.Close();

                // Example: if the table holds only LibraryPath and TipoServer, those two rows are
                // updated and two rows are inserted, for AttachmentsPath and ListaLingueDownload.
                if (!libraryAggiunta)
                {
                    listaDaAggiungere.Add(new PreferenzeUtente
                    {
                        Id = Guid.NewGuid(),
                        Chiave = "LibraryPath",
                        Valore = SetupOptions.LibraryPathServer
                    });
                }

                if (!attachmentAggiunto)
                {
                    listaDaAggiungere.Add(new PreferenzeUtente
                    {
                        Id = Guid.NewGuid(),
                        Chiave = "AttachmentsPath",
                        Valore = SetupOptions.PrivateAttachmentsPath
                    });
                }

                if (!serverAggiunto)
                {
                    listaDaAggiungere.Add(new PreferenzeUtente
                    {
                        Id = Guid.NewGuid(),
                        Chiave = "TipoServer",
                        Valore = SetupOptions.TipoServer.ToString()
                    });
                }

                if (!lingueAggiunte)
                {
                    listaDaAggiungere.Add(new PreferenzeUtente
                    {
                        Id = Guid.NewGuid(),
                        Chiave = "ListaLingueDownload",
                        Valore = Program.DefaultLanguageInstalled
                    });
                }

                // Inserts run before updates. If the inserts fail, the method returns false
                // without attempting the updates. The Count checks keep an empty list from
                // reaching ScriviSuDB, where ElementAt(0) would throw.
                if (listaDaAggiungere.Count > 0 && !ScriviSuDB(listaDaAggiungere, conn, true))
                {
                    Log.Write("Ending SalvaPreferenzeUtente", LogFileLevel.High, "SQLInstaller", "SalvaPreferenzeUtente");
                    return false;
                }

                if (listaDaAggiornare.Count > 0 && !ScriviSuDB(listaDaAggiornare, conn, false))
                {
                    Log.Write("Ending SalvaPreferenzeUtente", LogFileLevel.High, "SQLInstaller", "SalvaPreferenzeUtente");
                    return false;
                }
            }
            catch (Exception e)
            {
                Log.Write($"Exception in SalvaPreferenzeUtente: {e.Message}", LogFileLevel.VeryHigh, "SQLInstaller", "SalvaPreferenzeUtente");
                return false;
            }

            Log.Write("Ending SalvaPreferenzeUtente", LogFileLevel.High, "SQLInstaller", "SalvaPreferenzeUtente");
            return true;
        }

        /// <summary>
        /// Runs one parameterized command once per item, inserting when ToAdd is true and otherwise
        /// updating Valore by Id. There is no transaction, so rows written before a failing item
        /// stay written, and the method returns false at the first exception.
        /// </summary>
        private static bool ScriviSuDB(List<PreferenzeUtente> lista, SqlConnection conn, bool ToAdd)
        {
            Log.Write("Starting ScriviSuDB", LogFileLevel.High, "SQLInstaller", "ScriviSuDB");
            try
            {
                SqlCommand command = new SqlCommand("", conn);

                if (ToAdd)
                {
                    command.CommandText = "insert into PreferenzeUtente (Id, Chiave, Valore, Utente_Id) values (@Id, @Chiave, @Valore, @Utente_Id)";
                }
                else
                {
                    command.CommandText = "update PreferenzeUtente set Valore = @Valore Where Id = @Id";
                }
                command.Prepare();
                if (ToAdd)
                {
                    // The parameters are created from the first item to fix their types. The loop
                    // then overwrites their values for every item, including that first one.
                    command.Parameters.AddWithValue("@Id", lista.ElementAt(0).Id);
                    command.Parameters.AddWithValue("@Chiave", lista.ElementAt(0).Chiave);
                    command.Parameters.AddWithValue("@Valore", lista.ElementAt(0).Valore);
                    // Guid.Empty only sets the parameter's type. Each insert sets the value to
                    // DBNull, so the new rows have a null Utente_Id and match the select filter in
                    // SalvaPreferenzeUtente.
                    command.Parameters.AddWithValue("@Utente_Id", Guid.Empty);
                }
                else
                {
                    command.Parameters.AddWithValue("@Id", lista.ElementAt(0).Id);
                    command.Parameters.AddWithValue("@Valore", lista.ElementAt(0).Valore);
                }

                foreach (PreferenzeUtente pref in lista)
                {
                    if (ToAdd)
                    {
                        command.Parameters["@Id"].Value = pref.Id;
                        command.Parameters["@Chiave"].Value = pref.Chiave;
                        command.Parameters["@Valore"].Value = pref.Valore;
                        command.Parameters["@Utente_Id"].Value = DBNull.Value;
                    }
                    else
                    {
                        // The update changes only Valore. Chiave and Utente_Id of the existing row
                        // stay as they are.
                        command.Parameters["@Id"].Value = pref.Id;
                        command.Parameters["@Valore"].Value = pref.Valore;

                    }
                    Log.Write($"Executing Command: {command.CommandText}", LogFileLevel.High, "SQLInstaller", "ScriviSuDB");
                    command.ExecuteNonQuery();
                    Log.Write("Finished Command", LogFileLevel.High, "SQLInstaller", "ScriviSuDB");
                }
            }
            catch (Exception e)
            {
                Log.Write($"Exception in ScriviSuDB: {e.Message}", LogFileLevel.VeryHigh, "SQLInstaller", "ScriviSuDB");
                return false;
            }

            Log.Write("Ending ScriviSuDB", LogFileLevel.High, "SQLInstaller", "ScriviSuDB");
            return true;
        }


    }
}
