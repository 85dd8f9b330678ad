/*
 * A product's log file as the data loader panels use it: one FileLogger that appends each line and
 * closes the file at once, a LOGLEVEL that chooses how much is written (scarce messages at every
 * level but NONE, verbose ones only at VERBOSE), and PerformMaintenance, which before opening moves
 * a log grown past MAXIMUM_FILE_SIZE to numbered archives (name.1 is the newest; only
 * ARCHIVE_COUNT are kept). Every line names the product. No method throws: callers log from their
 * catch blocks.
 */
using System;
using System.IO;
using GALVETIX.Common.Logger.Logging.Loggers;

namespace GALVETIX.Common.Logger.Logging.Helpers
{
    public class FileLoggerHelper
    {
        public enum LOGLEVEL
        {
            NONE,
            SCARCE,
            VERBOSE
        }

        public enum LOGTYPE
        {
            INCREDIBLE,
            WARNING,
            SEVERE
        }

        public const long MAXIMUM_FILE_SIZE = 1048576;
        public const int ARCHIVE_COUNT = 5;

        private string filePath;
        private string productName;
        private LOGLEVEL logLevel = LOGLEVEL.SCARCE;
        private FileLogger logger;

        public FileLoggerHelper(string filePath, string productName)
        {
            this.filePath = filePath;
            this.productName = productName;
            try
            {
                logger = new FileLogger(filePath, "{ts}{z}  [{ln:1w}]  [{cat}]  {msg}");
                logger.IsBufferingEnabled = false;
                logger.IsFileClosingEnabled = true;
            }
            catch
            {
                logger = null;
            }
        }

        public LOGLEVEL LogLevel
        {
            get { return logLevel; }
            set { logLevel = value; }
        }

        /// <summary>
        /// Archives are named like PathInfo.ArcFileName: the log's name without its extension, a
        /// period and the number.
        /// </summary>
        private string ArcFileName(int iNo)
        {
            return Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath)) + "." + iNo;
        }

        public void PerformMaintenance()
        {
            try
            {
                FileInfo file = new FileInfo(filePath);
                if (!file.Exists || file.Length <= MAXIMUM_FILE_SIZE)
                {
                    return;
                }
                File.Delete(ArcFileName(ARCHIVE_COUNT));
                for (int n = ARCHIVE_COUNT - 1; n > 0; n--)
                {
                    if (File.Exists(ArcFileName(n)))
                    {
                        File.Move(ArcFileName(n), ArcFileName(n + 1));
                    }
                }
                file.MoveTo(ArcFileName(1));
            }
            catch
            {
            }
        }

        public void Open()
        {
            try
            {
                logger.Open();
            }
            catch
            {
            }
        }

        public void Close()
        {
            try
            {
                logger.Close();
            }
            catch
            {
            }
        }

        public void LogScarce(string message, LOGTYPE type)
        {
            if (logLevel != LOGLEVEL.NONE)
            {
                Log(message, type);
            }
        }

        public void LogVerbose(string message, LOGTYPE type)
        {
            if (logLevel == LOGLEVEL.VERBOSE)
            {
                Log(message, type);
            }
        }

        private void Log(string message, LOGTYPE type)
        {
            Level level = type == LOGTYPE.SEVERE ? Level.Error : type == LOGTYPE.WARNING ? Level.Warning : Level.Info;
            try
            {
                logger.Log(new Event(level, message, null, productName, null));
            }
            catch
            {
            }
        }
    }
}
