using iQuoteSetup.Enums;
using System;
using System.IO;

namespace iQuoteSetup
{
    /// <summary>
    /// Appends one dated line per call to iQuoteSetup.log in the system temp path, beside (not
    /// inside) Program.TempFolder, so the log outlives the temporary folder an installation deletes.
    /// </summary>
    public static class Log
    {
        private static readonly object _lock = new object();

        public static string LogFile => Path.Combine(Path.GetTempPath(), "iQuoteSetup.log");

        public static void Write(string message, LogFileLevel level, string className = "", string methodName = "")
        {
            try
            {
                lock (_lock)
                {
                    File.AppendAllText(LogFile, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {className}.{methodName}: {message}{Environment.NewLine}");
                }
            }
            catch (Exception)
            {
                // A log that cannot be written must not stop the setup.
            }
        }
    }
}
