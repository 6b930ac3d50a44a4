using System;

namespace ZalnoZo.Controller
{
    using ZalnoZo.Data;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Class zur Abhandlung von Logs
    /// </summary>
    public class LoggingHandler
    {

        /// <summary>
        /// Singleton instance
        /// </summary>
        private static LoggingHandler instance;

        #region FeildsZuLogging
        private static string logDir = Globals.MainFileFolder;
        private static string logFile = Globals.LOGFILENAME;
        /// <summary>
        /// Age in seconds after which the next write also flushes; 31536000 s is 365 days.
        /// </summary>
        private static int maxLogAge = 31536000;
        /// <summary>
        /// Writes are buffered until five entries are queued, so up to four entries sit only in
        /// memory until Flush is called.
        /// </summary>
        private static int queueSize = 5; // Nach 5 Logs wird geschrieben

        /// <summary>
        /// Taken when the class is first used, so the periodic flush counts from start-up, not from
        /// the first log.
        /// </summary>
        private static DateTime LastFlushed = DateTime.Now;

        #endregion

        static Queue<Log> logQueue;

        /// <summary>
        /// Destructor of LoggingHandler
        /// </summary>
        ~LoggingHandler()
        {
            // Runs on the finalizer thread without the queue lock, so it can interleave with a
            // concurrent WriteToLog.
            this.FlushLog();
        }

        /// <summary>
        /// Private Constructor
        /// </summary>
        private LoggingHandler()
        {
        }

        /// <summary>
        /// Singleton für die Abhandlung der Logs
        /// </summary>
        public static LoggingHandler Instance
        {
            get
            {
                // The check is not locked; two threads arriving at once can each create an
                // instance and replace logQueue.
                if (instance == null)
                {
                    instance = new LoggingHandler();
                    // The queue is created only here, so WriteToLog and Flush need Instance to
                    // have been read first.
                    logQueue = new Queue<Log>();
                }

                return instance;
            }
        }

        /// <summary>
        /// Eine Methode um Log in die Logging-Datei zu schreiben
        /// </summary>
        /// <param name="logEntry">Header-Log mit Informationen</param>
        public void WriteToLog(Log logEntry)
        {
            lock (logQueue)
            {
                logQueue.Enqueue(logEntry);
                // The flush runs inside the lock, so other writers wait while the queued entries
                // are written to disk.
                if (logQueue.Count >= queueSize || DoPeriodicFlush())
                {
                    FlushLog();
                }
            }
        }

        /// <summary>
        /// Methode um Logdateien in eine txt-file abhänigs des LogLevels zu schreiben
        /// </summary>
        /// <param name="logEntry">Logdatei mit bestimmten Informationen</param>
        /// <param name="loglevel">Art der Log</param>
        public void WriteToLog(Log logEntry, Globals.LogLevel loglevel)
        {
            // FATALError entries and ShowAll calls are always queued, whatever the configured
            // level; everything else needs a level at or above APPLOGLEVEL.
            if (loglevel >= Globals.APPLOGLEVEL || logEntry.LogType == Globals.TypeMessageBox.FATALError || loglevel == Globals.LogLevel.ShowAll)
            {
                lock (logQueue)
                {
                    logQueue.Enqueue(logEntry);
                    if (logQueue.Count >= queueSize || DoPeriodicFlush())
                    {
                        FlushLog();
                    }
                }
            }
        }

        /// <summary>
        /// überprüft ob ein periodischer flush notwendig ist
        /// </summary>
        private bool DoPeriodicFlush()
        {
            // Resets the timer only when it returns true, so flushes caused by the queue size do
            // not restart the age count.
            if ((DateTime.Now - LastFlushed).TotalSeconds >= maxLogAge)
            {
                LastFlushed = DateTime.Now;
                return true;
            }

            return false;
        }

        public void Flush()
        {
            // Unlike WriteToLog this does not take the queue lock.
            FlushLog();
        }

        /// <summary>
        /// Schreibt einen Log nach vorgegebenen Kriterien in Datei
        /// </summary>
        private void FlushLog()
        {
            while (logQueue.Count > 0)
            {
                Log entry = logQueue.Dequeue();
                // Each entry goes to the file for its own LogDate, so one flush can append to two
                // daily files across midnight.
                string filePath = logDir + "\\" + entry.LogDate + "_" + logFile;
                // The file is opened and closed once per entry; FileMode.Append creates the file
                // on the first entry of a day.
                using (FileStream fs = File.Open(filePath, FileMode.Append, FileAccess.Write))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        sw.WriteLine(string.Format("{0}\t{1}", entry.LogTime, entry.Message));
                    }
                }
            }
        }
    }
}
