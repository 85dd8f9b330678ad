/*
 * Writes formatted events to text files whose path comes from a FilePathPattern, and that path may
 * be fixed or may depend on each event. Setting FilePath sorts the path into one of three kinds:
 * static, per-event with stable directories, or volatile. Those flags choose the branch taken in
 * both Write methods. AcquireResources prepares the archive folder and the open-writer arrays, and
 * for an unbuffered static path without file closing it opens one long-lived writer, which
 * ReleaseResources closes.
 * Single events go through Write(Event), and buffered batches go through Write(Event[], int),
 * which keeps up to MaximumOpenFileCount writers open during one batch.
 */
using System;
using GALVETIX.Common.Logger.Logging.Common;
using GALVETIX.Common.Logger.Logging.Common.Pattern;
using GALVETIX.Common.Logger.Logging.Common.Pattern.Patterns;
using System.IO;
using GALVETIX.Common.Logger.Logging.DataFormatters;
using GALVETIX.Common.Logger.Logging.EventFormatters;

namespace GALVETIX.Common.Logger.Logging.Loggers {

	public sealed class FileLogger : Logger {
		private const char    PERIOD_CHAR    = '.';
		private const string  BLANK_STRING   = "";
		/// <summary>
		/// Lookup tables indexed directly by date components in CreateArchiveFilePath, so each
		/// timestamp part is appended without formatting.
		/// </summary>
		private static string[] dateStrings        = Constants.DateStrings;
		private static string[] millisecondStrings = Constants.MillisecondStrings;
		private static string[] yearStrings        = Constants.YearStrings;
		private static string   NEW_LINE           = new string(new char[] { '\r', '\n' });
		/// <summary>
		/// Cache of directory full paths already created, shared by every FileLogger in the
		/// process; ValidateDirectory fills it and ReleaseResources empties it.
		/// </summary>
		private static System.Collections.Hashtable validDirectories = new System.Collections.Hashtable(100);

		private string  filePath;
		private FilePathPattern pattern;
		private bool    isFilePathStatic;
		private bool    isDirectoryPathNonStatic;
		private bool    isFilePathVolatile;
		/// <summary>
		/// Parallel arrays used within one batch write: index k of both describes the same file,
		/// entry 0 is the most recently used, and unused slots are null.
		/// </summary>
		private System.IO.StreamWriter[] openStreams;
		private string[] openFilePaths;
		/// <summary>
		/// Long-lived writer, either for a static path opened unbuffered in AcquireResources or for
		/// lastFilePath when paths vary; other writes use local writers.
		/// </summary>
		private System.IO.StreamWriter  streamWriter;
		/// <summary>
		/// Cached FileInfo for a static path, read for its size before archiving; null for pattern
		/// paths.
		/// </summary>
		private System.IO.FileInfo      file;
		private bool    isArchivingEnabled      = false;
		/// <summary>
		/// 10 × 1024 × 1024 bytes; the setter never lets it fall below 5 × 1024.
		/// </summary>
		private int     maximumFileSize         = 10485760;
		private string  archiveDirectoryPath    = null;
		private string  archiveFileExtension    = ".txt";
		/// <summary>
		/// Supplies the random suffix that keeps two archives made in the same millisecond from
		/// getting the same name.
		/// </summary>
		private System.Random random            = new System.Random();
		private int     maximumOpenFileCount    = 10;
		private bool    isFileClosingEnabled    = false;
		private string  lastFilePath            = null;

		/// <summary>
		/// FilePath is left unset, so it must be assigned before opening, because AcquireResources
		/// and Write read pattern and the path flags.
		/// </summary>
		public FileLogger() {
			eventFormatter = new PatternEventFormatter("{ts}{z}  [{ln:1w}]  {msg}{data}");
			eventFormatter.Suffix = "\n";
			FlatDataFormatter flatDataFormatter = new FlatDataFormatter();
			flatDataFormatter.Prefix = "  ";
			eventFormatter.DataFormatter = flatDataFormatter;
			IsBufferingEnabled = true;
			BufferSize         = 1000;
			AutoFlushInterval  = 10000;
		}

		public FileLogger(string _filePath) {
			FilePath = _filePath;
			eventFormatter = new PatternEventFormatter("{ts}{z}  [{ln:1w}]  {msg}{data}");
			eventFormatter.Suffix = "\n";
			FlatDataFormatter flatDataFormatter = new FlatDataFormatter();
			flatDataFormatter.Prefix = "  ";
			eventFormatter.DataFormatter            = flatDataFormatter;
			IsBufferingEnabled = true;
			BufferSize         = 1000;
			AutoFlushInterval  = 10000;
		}

		/// <summary>
		/// Unlike the other constructors, the data formatter here keeps its default prefix instead
		/// of two spaces.
		/// </summary>
		public FileLogger(string _filePath, string _outputPattern) {
			if (_outputPattern == null) {
				throw new ArgumentNullException();
			}
			FilePath = _filePath;
			eventFormatter = new PatternEventFormatter(_outputPattern);
			eventFormatter.Suffix = "\n";
			eventFormatter.DataFormatter            = new FlatDataFormatter();
			IsBufferingEnabled = true;
			BufferSize         = 1000;
			AutoFlushInterval  = 10000;
		}

		//--------------
		// PROPERTIES --
		//--------------

		public bool IsFileClosingEnabled {
			get {
				return isFileClosingEnabled;
			}
			// Like the other configuration setters, it holds monitor and throws while IsOpen,
			// since AcquireResources and the Write branches rely on these values staying fixed
			// while open.
			set {
				lock (monitor) {
					if (IsOpen) {
						throw new System.ApplicationException("This property cannot be set while the logger is open");
					}
					isFileClosingEnabled = value;
				}
			}
		}

		public bool IsArchivingEnabled {
			get {
				return isArchivingEnabled;
			}
			set {
				lock (monitor) {
					if (IsOpen) {
						throw new System.ApplicationException("Cannot set this property while the logger is open");
					}
					isArchivingEnabled = value;
				}
			}
		}

		public int MaximumFileSize {
			get {
				return maximumFileSize;
			}
			set {
				lock (monitor) {
					if (IsOpen) {
						throw new System.ApplicationException("Cannot set this property while the logger is open");
					}
					// Clamped, so any value below 5120 bytes, including zero or negatives, becomes
					// 5120.
					maximumFileSize = System.Math.Max(5*1024, value);
				}
			}
		}

		public string ArchiveDirectoryPath {
			get {
				return archiveDirectoryPath;
			}
			set {
				lock (monitor) {
					if (IsOpen) {
						throw new System.ApplicationException("Cannot set this property while the logger is open");
					}
					// A null or blank value becomes null, which makes AcquireResources refuse to open
					// while archiving is enabled.
					value = (value == null) ? string.Empty : value.Trim();
					if (value.Length == 0) {
						archiveDirectoryPath = null;
					}
					else {
						archiveDirectoryPath = value;
					}
				}
			}
		}

		public string ArchiveFileExtension {
			get {
				return archiveFileExtension;
			}
			set {
				lock (monitor) {
					if (IsOpen) {
						throw new System.ApplicationException("Cannot set this property while the logger is open");
					}
					if (value == null) {
						archiveFileExtension = null;
					}
					else {
						// Only letters and digits survive, lowercased, with one dot prepended: "
						// .TXT" gives ".txt", while "..." leaves nothing and becomes null, so
						// archives get no extension.
						System.Text.StringBuilder filteredString = new System.Text.StringBuilder();
						for (int i = 0; i < value.Length; i++) {
							if (char.IsLetterOrDigit(value, i)) {
								filteredString.Append(value[i]);
							}
						}
						value = filteredString.ToString().ToLower();
						if (value.Length == 0) {
							archiveFileExtension = null;
						}
						else {
							archiveFileExtension = "." + value;
						}
					}
				}
			}
		}

		public int MaximumOpenFileCount {
			get {
				return maximumOpenFileCount;
			}
			set {
				lock (monitor) {
					if (IsOpen) {
						throw new System.ApplicationException("Cannot set this property while the logger is open");
					}
					maximumOpenFileCount = System.Math.Max(1, value);
				}
			}
		}

		public string FilePath {
			get {
				return filePath;
			}
			set {
				// Checked before taking the lock, so an invalid path throws without changing any
				// state.
				if (value == null || value.Trim().Equals(BLANK_STRING)) {
					throw new ArgumentException("Invalid file path");
				}
				lock (monitor) {
					if (IsOpen) {
						throw new System.ApplicationException("Cannot set this property while the logger is open");
					}
					filePath = value;
					// The pattern's flags are copied into fields so each Write only tests
					// booleans.
					pattern = new FilePathPattern(filePath);
					isFilePathStatic = pattern.IsFilePathStatic;
					if (isFilePathStatic) {
						file = new System.IO.FileInfo(filePath);
					}
					else {
						file = null;
					}
					isDirectoryPathNonStatic = ! pattern.IsDirectoryPathStatic;
					isFilePathVolatile = pattern.IsFilePathVolatile;
				}
			}
		}


		//-----------------------
		// RESOURCE ALLOCATION --
		//-----------------------

		protected override void AcquireResources() {
			if (isArchivingEnabled) {
				if (archiveDirectoryPath == null) {
					throw new System.ApplicationException("Archiving is enabled, but no archive directory path is set-- cannot start");
				}
				System.IO.DirectoryInfo archiveDirectory = new System.IO.DirectoryInfo(archiveDirectoryPath);
				if (!archiveDirectory.Exists) {
					archiveDirectory.Create();
				}
				// Stored as a full path with a trailing separator so CreateArchiveFilePath can
				// append the file name directly.
				archiveDirectoryPath = archiveDirectory.FullName + System.IO.Path.DirectorySeparatorChar;
			}
			// Sized from maximumOpenFileCount at open time, which is why that property cannot
			// change while open.
			openStreams = new System.IO.StreamWriter[maximumOpenFileCount];
			openFilePaths = new string[maximumOpenFileCount];
			// if directory is static, create it
			if (pattern.IsDirectoryPathStatic) {
				// A static directory does not vary with the event, so formatting the pattern with
				// a placeholder event yields it and it is created once here instead of per write.
				new System.IO.FileInfo(pattern.Format(new Event(Level.Info, "dummy", null, null, null))).Directory.Create();
			}
			// Only an unbuffered static path without file closing keeps a writer open for the
			// logger's lifetime; buffered static batches and closing writes open their own writer.
			if (isFilePathStatic && ! IsBufferingEnabled && ! isFileClosingEnabled) {
				streamWriter = new System.IO.StreamWriter(filePath, true, encoding, 4096);
			}
		}

		protected override void ReleaseResources() {
			if (streamWriter != null) {
				try {
					streamWriter.Close();
				}
				catch {}
				// Write opens a new writer after a reopen instead of using the closed one.
				streamWriter = null;
			}
			// The cache is static, so clearing it makes every FileLogger recreate directories on
			// next use, not only this one.
			validDirectories.Clear();
		}

		// private helper functions

		private string CreateArchiveFilePath(string fileName) {
			// The name is the archive folder, the file name, a period, the year, month, day, hour,
			// minute, second and millisecond table entries, the entry at a random index from 0 to
			// 999, then the extension if set: "app.log" with ".txt" becomes archive folder +
			// "app.log." + timestamp + random part + ".txt".
			System.DateTime now = System.DateTime.Now;
			string archiveFilePath;
			string archiveDirectoryPath = this.archiveDirectoryPath;
			string archiveFileExtension = this.archiveFileExtension;
			if (archiveFileExtension == null) {
				System.Text.StringBuilder buffer = new System.Text.StringBuilder(archiveDirectoryPath.Length + fileName.Length + 21);
				buffer.Append(archiveDirectoryPath);
				buffer.Append(fileName);
				buffer.Append(PERIOD_CHAR);
				buffer.Append(yearStrings[now.Year]);
				buffer.Append(dateStrings[now.Month]);
				buffer.Append(dateStrings[now.Day]);
				buffer.Append(dateStrings[now.Hour]);
				buffer.Append(dateStrings[now.Minute]);
				buffer.Append(dateStrings[now.Second]);
				buffer.Append(millisecondStrings[now.Millisecond]);
				buffer.Append(millisecondStrings[random.Next(1000)]);
				archiveFilePath = buffer.ToString();
			}
			else {
				System.Text.StringBuilder buffer = new System.Text.StringBuilder(archiveDirectoryPath.Length + fileName.Length + 21 + archiveFileExtension.Length);
				buffer.Append(archiveDirectoryPath);
				buffer.Append(fileName);
				buffer.Append(PERIOD_CHAR);
				buffer.Append(yearStrings[now.Year]);
				buffer.Append(dateStrings[now.Month]);
				buffer.Append(dateStrings[now.Day]);
				buffer.Append(dateStrings[now.Hour]);
				buffer.Append(dateStrings[now.Minute]);
				buffer.Append(dateStrings[now.Second]);
				buffer.Append(millisecondStrings[now.Millisecond]);
				buffer.Append(millisecondStrings[random.Next(1000)]);
				buffer.Append(archiveFileExtension);
				archiveFilePath = buffer.ToString();
			}
			return archiveFilePath;
		}

		private void ArchiveFile(string filePath) {
			System.IO.FileInfo file = new System.IO.FileInfo(filePath);
			// Files at or under the limit stay in place; a failed move is ignored, so the file
			// keeps growing and is tried again on the next check.
			if (file.Length > maximumFileSize) {
				string archiveFilePath = CreateArchiveFilePath(file.Name);
				try {
					file.MoveTo(archiveFilePath);
				}
				catch {}
			}
		}

		private void ValidateDirectory(string filePath) {
			System.IO.DirectoryInfo directory = new System.IO.FileInfo(filePath).Directory;
			// A volatile directory may differ on every event, so it is created each time instead
			// of cached; DirectoryInfo.Create does nothing when the directory exists.
			if (pattern.IsDirectoryPathVolatile) {
				directory.Create();
			}
			else {
				string directoryPath = directory.FullName;
				// Non-volatile directories are created once and then remembered, saving a
				// file-system call per event.
				if (! validDirectories.ContainsKey(directoryPath)) {
					directory.Create();
					validDirectories.Add(directoryPath, directoryPath);
				}
			}
		}

		//---------
		// WRITE --
		//---------

		protected override void Write(Event _event) {
			if (isFilePathStatic) {
				if (isFileClosingEnabled) {
					// With file closing on, each event opens the file in append mode, writes and
					// closes, so no handle is held between events.
					using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(filePath, true, encoding, 256))
						streamWriter.Write(eventFormatter.Format(_event));
					if (isArchivingEnabled) {
						ArchiveFile(filePath);
					}
				}
				else {
					streamWriter.Write(eventFormatter.Format(_event));
					if (isArchivingEnabled) {
						// The flush pushes buffered text to the file before its length is compared
						// with the limit; Refresh drops the length FileInfo cached earlier.
						streamWriter.Flush();
						file.Refresh();
						if (file.Length > maximumFileSize) {
							// The writer is closed before the move; a new writer on the same path
							// then starts a fresh file.
							try {
								streamWriter.Close();
							}
							catch {}
							streamWriter = null;
							string archiveFilePath = CreateArchiveFilePath(file.Name);
							try {
								file.MoveTo(archiveFilePath);
							}
							catch {}
							// MoveTo pointed file at the archive; the log path gets a FileInfo again.
							file = new System.IO.FileInfo(filePath);
							streamWriter = new System.IO.StreamWriter(filePath, true, encoding, 4096);
						}
					}
				}
			}
			else {  // if the file path is not static
				// A volatile path is written once through a small local writer and closed; this
				// branch never archives.
				if (isFilePathVolatile) {
					string _filePath = pattern.Format(_event);
					if (isDirectoryPathNonStatic) {
						ValidateDirectory(_filePath);
					}
					// This local shadows the streamWriter field, so the long-lived writer is not
					// touched.
					using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(_filePath, true, encoding, 256))
						streamWriter.Write(eventFormatter.Format(_event));
				}
				else {
					string _filePath = pattern.Format(_event);
					if (isDirectoryPathNonStatic) {
						ValidateDirectory(_filePath);
					}
					if (isFileClosingEnabled) {
						using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(_filePath, true, encoding, 256))
							streamWriter.Write(eventFormatter.Format(_event));
						if (isArchivingEnabled) {
							ArchiveFile(_filePath);
						}
					}
					else {
						// One writer is kept for the last path and reused while events resolve to
						// it; a different path closes it, archives the old file if too large, and
						// opens the new one.
						if (streamWriter == null) {
							streamWriter = new System.IO.StreamWriter(_filePath, true, encoding, 4096);
							lastFilePath = _filePath;
						}
						else if (! _filePath.Equals(lastFilePath)) {
							streamWriter.Close();
							if (isArchivingEnabled) {
								ArchiveFile(lastFilePath);
							}
							streamWriter = new System.IO.StreamWriter(_filePath, true, encoding, 4096);
							lastFilePath = _filePath;
						}
						streamWriter.Write(eventFormatter.Format(_event));
					}
				}
			}
		}

		private void WriteVolatile(Event _event) {
			string _filePath = pattern.Format(_event);
			if (isDirectoryPathNonStatic) {
				ValidateDirectory(_filePath);
			}
			using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(_filePath, true, encoding, 256))
				streamWriter.Write(eventFormatter.Format(_event));
		}

		/// <summary>
		/// Only the first length entries of events are written.
		/// </summary>
		protected override void Write(Event[] events, int length) {
			if (length == 0) {
				return;
			}
			if (isFilePathStatic) {
				// A static path gets one writer with a larger buffer for the whole batch; this
				// branch does not archive.
				using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(filePath, true, encoding, 8192)) {
					for (int i = 0; i < length; i++) {
						streamWriter.Write(eventFormatter.Format(events[i]));
					}
				}
			}
			else {
				if (isFilePathVolatile) {
					// Each event goes through Write(Event) so a failure is reported for that event
					// alone and the rest of the batch is still written.
					for (int i = 0; i < length; i++) {
						try {
							Write(events[i]);
						}
						catch (Exception e) {
							ExceptionHandler.Handle(new Exceptions.LoggerException(this, events[i], e));
						}
					}
				}
				else {
					// Number of live entries at the front of openStreams and openFilePaths during
					// this batch.
					int writeStreamCount = 0;
					for (int i = 0; i < length; i++) {
						System.IO.StreamWriter streamWriter = null;
						Event _event = events[i];
						string _filePath = pattern.Format(_event);
						bool alreadyWritten = false;
						// Linear search of the open writers; a hit is swapped one step toward the
						// front. With a limit of 2 and paths A, B, A, C the list goes [A], [B, A],
						// [A, B], then C evicts B giving [C, A].
						for (int j = 0; j < writeStreamCount; j++) {
							if (openFilePaths[j].Equals(_filePath)) {
								try {
									streamWriter = openStreams[j];
									streamWriter.Write(eventFormatter.Format(_event));
									if (j > 0) {
										openStreams[j] = openStreams[j-1];
										openFilePaths[j] = openFilePaths[j-1];
										openStreams[j-1] = streamWriter;
										openFilePaths[j-1] = _filePath;
									}
									alreadyWritten = true;
								}
								catch (Exception) {
									try {
										streamWriter.Close();
									}
									catch {}
									for (int k = j; k < (writeStreamCount-1); k++) {
										openStreams[k] = openStreams[k+1];
										openFilePaths[k] = openFilePaths[k+1];
									}
									openStreams[writeStreamCount-1] = null;
									openFilePaths[writeStreamCount-1] = null;
									writeStreamCount--;
								}
								break;
							}
						}
						if (! alreadyWritten) {
							try {
								if (! pattern.IsDirectoryPathStatic) {
									ValidateDirectory(_filePath);
								}
								streamWriter = new System.IO.StreamWriter(_filePath, true, encoding, 8192);
								streamWriter.Write(eventFormatter.Format(_event));
							}
							catch (Exception e) {
								try {
									streamWriter.Close();
								}
								catch {}
								ExceptionHandler.Handle(new Exceptions.LoggerException(this, _event, e));
								continue;
							}
							// When every slot is full, the last entry is closed and archived if
							// needed before the others shift right to free index 0.
							if (writeStreamCount == maximumOpenFileCount) {
								try {
									openStreams[writeStreamCount-1].Close();
								}
								catch {}
								if (isArchivingEnabled) {
									ArchiveFile(openFilePaths[writeStreamCount-1]);
								}
								for (int j = writeStreamCount-1; j > 0; j--) {
									openStreams[j] = openStreams[j-1];
									openFilePaths[j] = openFilePaths[j-1];
								}
								openStreams[0] = streamWriter;
								openFilePaths[0] = _filePath;
							}
							else {
								for (int j = writeStreamCount; j > 0; j--) {
									openStreams[j] = openStreams[j-1];
									openFilePaths[j] = openFilePaths[j-1];
								}
								openStreams[0] = streamWriter;
								openFilePaths[0] = _filePath;
								writeStreamCount++;
							}
						}
					}
					// Writers opened in this batch are closed at its end, and with archiving each
					// file is checked against the size limit only now.
					if (isArchivingEnabled) {
						for (int i = 0; i < writeStreamCount; i++) {
							try {
								openStreams[i].Close();
							}
							catch {}
							ArchiveFile(openFilePaths[i]);
						}
					}
					else {
						for (int i = 0; i < writeStreamCount; i++) {
							try {
								openStreams[i].Close();
							}
							catch {}
						}
					}
					// clear out arrays
					System.Array.Clear(openStreams, 0, writeStreamCount);
					// Only the first writeStreamCount slots can be non-null, so clearing that
					// range leaves both arrays empty for the next batch.
					System.Array.Clear(openFilePaths, 0, writeStreamCount);
				}
			}
		}
	}

}
