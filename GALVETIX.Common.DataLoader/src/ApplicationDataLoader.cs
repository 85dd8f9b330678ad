/*
 * Moves an object graph between a file or caller-owned stream and event handlers, with optional
 * gzip compression; this class opens, buffers and compresses, while StreamReady subscribers do the
 * actual serializing with the BinaryFormatter they are handed. Loading decompresses the whole
 * source into a MemoryStream, rewinds it and passes it to StreamReady with bLoading true. Saving
 * passes StreamReady a writable stream (the gzip wrapper when compressing) with bLoading false.
 * File-based methods also raise FileNotFound or StreamError, while the stream-based ones only log
 * and return false.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using ICSharpCode.SharpZipLib.GZip;
using GALVETIX.Common.Logger.Logging;
using GALVETIX.Common.Logger.Logging.Helpers;
using GALVETIX.Common.Mapper;

namespace GALVETIX.Common.DataLoader
{
    /// <summary>
    /// The compression choice is fixed at construction and applies to all four load and save
    /// methods, so a file must be read with the same setting it was written with.
    /// </summary>
    public class ApplicationDataLoader
    {
        //---------------------------------------------------------
        // Synchronized Event for object lists loading
        #region ApplicationDataLoader event declarations

        public delegate void StreamReadyHandler(bool bLoading, IFormatter formatter, Stream stream, FileLoggerHelper logger);

        /// <summary>
        /// Subscribers must check bLoading to know whether to deserialize from the stream or
        /// serialize into it; with no subscriber the load and save methods still succeed and return
        /// true.
        /// </summary>
        public event StreamReadyHandler StreamReady;

        public delegate void FileNotFoundHandler(bool bLoading, FileLoggerHelper logger);

        /// <summary>
        /// Raised only by LoadFrom, and only when the resolved path does not exist; that call
        /// returns false without raising StreamError.
        /// </summary>
        public event FileNotFoundHandler FileNotFound;

        public delegate void StreamErrorHandler(bool bLoading, string filename, ERRORCODE error, Exception e, FileLoggerHelper logger);

        /// <summary>
        /// The ERRORCODE argument names the last phase the method reached before the exception, not
        /// the exception type.
        /// </summary>
        public event StreamErrorHandler StreamError;
        #endregion

        //---------------------------------------------------------
        #region ApplicationDataLoader internal
        private bool _bZip = true;
        #endregion

        public ApplicationDataLoader()
        {
        }

        public ApplicationDataLoader(bool bZip)
        {
            // Passing false makes every load and save read and write raw bytes with no gzip layer.
            _bZip = bZip;
        }

        //---------------------------------------------------------
        // Load from file
        public bool LoadFrom(string filename, FileLoggerHelper logger)
        {
            // Updated as each phase begins, so a catch block reports where it stopped; an
            // exception before the existence check, such as IndexOfAny on a null filename, is
            // reported as NOERROR.
            ERRORCODE error = ERRORCODE.NOERROR;
            bool ret = false;
            try
            {
                IFormatter formatter = new BinaryFormatter();

                string inputFile = null;
                // A name with any slash or backslash is used as given, so "..\\data.bin" stays
                // relative to the working directory, while "data.bin" is appended directly to
                // PathInfo.GetPath().
                if (filename.IndexOfAny(@"/\".ToCharArray(), 0) >= 0)
                {
                    inputFile = filename;
                }
                else
                {
                    inputFile = PathInfo.GetPath() + filename;
                }
                FileInfo finfo = new FileInfo(inputFile);
                if (finfo.Exists)
                {
                    error = ERRORCODE.LOAD_OPENFILE;
                    using (MemoryStream bufStream = new MemoryStream())
                    {
                        using (Stream loadStream = new FileStream(inputFile, FileMode.Open, FileAccess.Read, FileShare.None))
                        {
                            // When compression is off the using statement holds null, which C#
                            // skips on dispose, and the loop below reads loadStream directly.
                            using (GZipInputStream gzStream = _bZip ? new GZipInputStream(loadStream) : null)
                            {
                                error = ERRORCODE.LOAD_DESERIALIZE;
                                byte[] buf = new byte[4096];
                                // Copies the whole decompressed content into memory in 4096-byte
                                // chunks until Read returns 0, so handlers get a complete,
                                // seekable stream rather than the file or gzip stream.
                                for (int count = (gzStream != null) ? gzStream.Read(buf, 0, buf.Length) : loadStream.Read(buf, 0, buf.Length);
                                    count > 0;
                                    count = (gzStream != null) ? gzStream.Read(buf, 0, buf.Length) : loadStream.Read(buf, 0, buf.Length))
                                {
                                    bufStream.Write(buf, 0, count);
                                }
                                // Rewinds the buffer because writing left its position at the end,
                                // where a handler would read nothing.
                                bufStream.Seek(0, SeekOrigin.Begin);
                                if (StreamReady != null) StreamReady(true, formatter, bufStream, logger);
                            }
                        }
                    }
                    if (logger != null) LoggerWrapper.LogVerbose(logger, LOGMESSAGE.FILE_LOADED, filename);
                    // Reached only if neither the copy nor any StreamReady handler threw; handler
                    // exceptions land in the catch blocks below.
                    ret = true;
                }
                else
                {
                    if (logger != null) LoggerWrapper.LogVerbose(logger, LOGMESSAGE.FILE_NOT_FOUND, filename);
                    if (FileNotFound != null) FileNotFound(true, logger);
                }
            }
            catch (NoLogException e)
            {
                // A NoLogException skips the log entry that the general catch writes, but
                // subscribers are still told of the failure.
                if (StreamError != null) StreamError(true, filename, error, e, logger);
            }
            catch (Exception e)
            {
                if (logger != null) LoggerWrapper.LogScarce(logger, LOGMESSAGE.ERROR_LOADING_FILE, error, filename, e.Message, e.StackTrace);
                 if (StreamError != null) StreamError(true, filename, error, e, logger);
            }
            return ret;
        }

        //---------------------------------------------------------
        // Save to file
        public bool SaveTo(string filename, FileLoggerHelper logger)
        {
            ERRORCODE error = ERRORCODE.NOERROR;
            bool ret = false;

            try
            {
                IFormatter formatter = new BinaryFormatter();

                string outputFile = null;
                if (filename.IndexOfAny(@"/\".ToCharArray(), 0) >= 0)
                {
                    outputFile = filename;
                }
                else
                {
                    // Only bare file names go to the PathInfo folder, so only that folder is
                    // created on demand; a caller-supplied path must already exist.
                    Directory.CreateDirectory(PathInfo.GetPath());
                    outputFile = PathInfo.GetPath() + filename;
                }
            
                error = ERRORCODE.SAVE_CREATEFILE;
                // Written beside the file first, so a failed save leaves the old file whole.
                using (Stream saveStream = new FileStream(outputFile + ".tmp", FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // The handler writes into the gzip wrapper, and leaving this block ends the
                    // compressed data before the outer file stream closes and the copy below runs.
                    using (GZipOutputStream gzStream = _bZip ? new GZipOutputStream(saveStream) : null)
                    {
                        error = ERRORCODE.SAVE_SERIALIZE;
                        if (StreamReady != null) StreamReady(false, formatter, (gzStream != null) ? gzStream : saveStream, logger);
                    }
                }
                // Reset so that a failure while copying the temporary file over the target or
                // deleting it is reported as a file-creation error rather than a serialization
                // error.
                error = ERRORCODE.SAVE_CREATEFILE;
                // Overwrites any existing target; if Delete then fails, the target already holds
                // the new data but the method still returns false.
                File.Copy(outputFile + ".tmp", outputFile, true);
                File.Delete(outputFile + ".tmp");
                if (logger != null) LoggerWrapper.LogVerbose(logger, LOGMESSAGE.FILE_SAVED, filename);
                ret = true;
            }
            catch (Exception e)
            {
                if (logger != null) LoggerWrapper.LogScarce(logger, LOGMESSAGE.ERROR_SAVING_FILE, error, filename, e.Message, e.StackTrace);
                if (StreamError != null) StreamError(false, filename, error, e, logger);
            }
            return ret;
        }

        //---------------------------------------------------------
        // Save to opened stream
        public bool SaveToStream(Stream toStream, FileLoggerHelper logger)
        {
            bool ret = false;
            try
            {
                IFormatter formatter = new BinaryFormatter();

                // The caller's stream is wrapped directly with no temporary copy, so a failing
                // handler may leave partial data already written to it.
                using (GZipOutputStream gzStream = _bZip ? new GZipOutputStream(toStream) : null)
                {
                    if (StreamReady != null) StreamReady(false, formatter, (gzStream != null) ? gzStream : toStream, logger);
                }
                if (logger != null) LoggerWrapper.LogVerbose(logger, LOGMESSAGE.STREAM_SAVED);
                ret = true;
            }
            catch (Exception e)
            {
                // Unlike SaveTo, a failure here raises no StreamError; the caller learns of it
                // only from the false return and the log.
                if (logger != null) LoggerWrapper.LogScarce(logger, LOGMESSAGE.ERROR_SAVING_STREAM, e.Message, e.StackTrace);
            }
            return ret;
        }

        //---------------------------------------------------------
        // Load from opened stream
        public bool LoadFromStream(Stream fromStream, FileLoggerHelper logger)
        {
            bool ret = false;
            try
            {
                IFormatter formatter = new BinaryFormatter();
                // Same whole-content buffering as LoadFrom, so handlers receive a seekable stream
                // starting at 0 whatever kind of stream the caller passed in.
                using (MemoryStream bufStream = new MemoryStream())
                {
                    using (GZipInputStream gzStream = _bZip ? new GZipInputStream(fromStream) : null)
                    {
                        byte[] buf = new byte[4096];
                        for (int count = (gzStream != null) ? gzStream.Read(buf, 0, buf.Length) : fromStream.Read(buf, 0, buf.Length);
                            count > 0;
                            count = (gzStream != null) ? gzStream.Read(buf, 0, buf.Length) : fromStream.Read(buf, 0, buf.Length))
                        {
                            bufStream.Write(buf, 0, count);
                        }
                        bufStream.Seek(0, SeekOrigin.Begin);
                        if (StreamReady != null) StreamReady(true, formatter, bufStream, logger);
                    }
                }
                if (logger != null) LoggerWrapper.LogVerbose(logger, LOGMESSAGE.STREAM_LOADED);
                // As with LoadFrom, success means only that no exception escaped; with no
                // StreamReady subscriber the data is read and discarded and true is still
                // returned.
                ret = true;
            }
            catch (Exception e)
            {
                if (logger != null) LoggerWrapper.LogScarce(logger, LOGMESSAGE.ERROR_LOADING_STREAM, e.Message, e.StackTrace);
            }
            return ret;
        }     
    }
}
