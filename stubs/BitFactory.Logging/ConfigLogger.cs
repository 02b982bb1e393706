/*
 * Stand-in for the BitFactory logging library, which cannot be had here. It keeps only the calls
 * the data source makes: each entry is written to standard error as one line with its time,
 * severity, category and text (an exception is written with its type, message and stack trace).
 */
using System;

namespace BitFactory.Logging
{
    /// <summary>
    /// The process-wide logger; every method writes one entry to standard error.
    /// </summary>
    public class ConfigLogger
    {
        #region Private Members

        private static readonly ConfigLogger instance = new ConfigLogger();

        #endregion

        #region Public Properties

        /// <summary>
        /// The single logger instance.
        /// </summary>
        public static ConfigLogger Instance
        {
            get { return instance; }
        }

        #endregion

        #region Public Methods

        public void LogInfo(string category, object message) { Write("INFO", category, message); }

        public void LogDebug(string category, object message) { Write("DEBUG", category, message); }

        public void LogWarning(string category, object message) { Write("WARNING", category, message); }

        public void LogError(string category, object message) { Write("ERROR", category, message); }

        public void LogFatal(string category, object message) { Write("FATAL", category, message); }

        public void LogCritical(string category, object message) { Write("CRITICAL", category, message); }

        public void LogCritical(Exception ex) { Write("CRITICAL", "", ex); }

        #endregion

        #region Private Methods

        /// <summary>
        /// Writes one entry; Console.Error is synchronized, so entries from several threads do not
        /// interleave.
        /// </summary>
        private void Write(string severity, string category, object message)
        {
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}: {3}", DateTime.Now, severity, category, message);
        }

        #endregion
    }
}
