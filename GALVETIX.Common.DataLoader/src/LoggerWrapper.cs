/*
 * Creates, opens and closes a file logger in the directory from PathInfo.GetPath(), and turns
 * LOGMESSAGE codes into formatted text with a matching log type. A caller gets a logger from
 * CreateFileLogger, passes it to LogScarce or LogVerbose, and finally hands it to
 * ReleaseFileLogger.
 */
using GALVETIX.Common.Logger.Logging.Helpers;
using GALVETIX.Common.Mapper;
using System;
using System.Windows.Forms;
using System.IO;
using GALVETIX.Common.GUI.Dialogs;

namespace GALVETIX.Common.DataLoader
{
	public class LoggerWrapper
	{
		public const string cszLogFile		= "ns.log";

		public static string LogFileName
		{
			get { return PathInfo.GetPath() + Path.DirectorySeparatorChar + cszLogFile; }
		}

		/// <summary>
		/// If the directory cannot be created, an error dialog is shown and null is returned, so
		/// callers must check for null. Otherwise the level is set and the optional maintenance
		/// runs before Open.
		/// </summary>
		public static FileLoggerHelper CreateFileLogger(string prodname, FileLoggerHelper.LOGLEVEL level, bool bPerformMaintenance)
		{
			string path = PathInfo.GetPath();
			// Create directory if it does not exist
			try
			{
				if (!Directory.Exists(path))
					Directory.CreateDirectory(path);
			}
			catch (Exception e)
			{
				baseMessageBox.ShowError(null, ERRORCODE.CREATE_DIRECTORY, 
					STATUS.INITIALIZE_APP, path, e);
				return null;
			}
			FileLoggerHelper logger = new FileLoggerHelper(LogFileName, prodname);
			logger.LogLevel = level;

			if(bPerformMaintenance)
				logger.PerformMaintenance();

			logger.Open();
			return logger;
		}

		public static void ReleaseFileLogger(FileLoggerHelper logger)
		{
			logger.Close();
		}


		public static void LogScarce(FileLoggerHelper logger, LOGMESSAGE code, params object[] logparams)
		{
			logger.LogScarce(LogText(code, logparams), GetLogType(LogMessages.MessageText(code).Severity));
		}

		public static void LogVerbose(FileLoggerHelper logger, LOGMESSAGE code, params object[] logparams)
		{
			logger.LogVerbose(LogText(code, logparams), GetLogType(LogMessages.MessageText(code).Severity));
		}

		/// <summary>
		/// The message text is a String.Format pattern, so a pattern "{0} rows" with logparams (5)
		/// gives "5 rows". A placeholder with no matching argument makes Format throw.
		/// </summary>
		public static string LogText(LOGMESSAGE code, params object[] logparams)
		{ 
			return String.Format(LogMessages.MessageText(code).Text, logparams);
		}

		/// <summary>
		/// Error maps to SEVERE and Warning to WARNING; any other severity falls to INCREDIBLE.
		/// </summary>
		private static FileLoggerHelper.LOGTYPE GetLogType(LogMessages.LogMessageSeverity severity)
		{
			switch (severity)
			{
				case LogMessages.LogMessageSeverity.Error: return FileLoggerHelper.LOGTYPE.SEVERE;
				case LogMessages.LogMessageSeverity.Warning: return FileLoggerHelper.LOGTYPE.WARNING;
				default: return FileLoggerHelper.LOGTYPE.INCREDIBLE;
			}
		}
	}
}
