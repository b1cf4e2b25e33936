// Stand-in for the SellaVia framework: the error log (SellaVia.Log).
using System;
using System.IO;
using System.Reflection;

namespace SellaVia.Log
{
    public enum ELogType
    {
        Error,
        ERROR = Error,
        Fatal,
    }

    /// <summary>
    /// Appends entries to the application's log file; writing never throws.
    /// </summary>
    public static class LogWriter
    {
        private static readonly object s_lock = new object();

        public static void Write(ELogType type, Exception ex, string data = null)
        {
            try
            {
                string application = Assembly.GetEntryAssembly()?.GetName().Name ?? "SellaVia";
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), application, "Log");
                Directory.CreateDirectory(folder);
                string entry = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {type}: {ex}{Environment.NewLine}";
                if (!string.IsNullOrEmpty(data))
                    entry += data + Environment.NewLine;
                lock (s_lock)
                    File.AppendAllText(Path.Combine(folder, application + ".log"), entry);
            }
            catch (Exception)
            {
            }
        }
    }
}
