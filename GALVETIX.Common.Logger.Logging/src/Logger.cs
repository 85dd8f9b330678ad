/*
 * Abstract base of every logger. Log accepts an event when the logger is open, enabled and the
 * event's level reaches Level, passes it to each child logger, and then writes it at once under the
 * monitor or, with buffering, keeps it until BufferSize events wait, the AutoFlushInterval timer
 * ticks or Close runs. Subclasses write through Write(Event) and Write(Event[], int) and hold their
 * resources between AcquireResources (Open) and ReleaseResources (Close). Nothing a write throws
 * leaves Log: it goes to the ExceptionHandler as a LoggerException.
 */
using System;
using GALVETIX.Common.Logger.Logging.Exceptions;

namespace GALVETIX.Common.Logger.Logging {

    public abstract class Logger {
        private static Logger[] NO_CHILDREN = new Logger[0];

        protected object monitor = new object();
        protected bool isClosed = true;
        protected EventFormatter eventFormatter;
        protected System.Text.Encoding encoding = System.Text.Encoding.UTF8;

        private bool isEnabled = true;
        private Level level = Level.All;
        private bool isContextEnabled = false;
        private bool isBufferingEnabled = false;
        private int bufferSize = 100;
        /// <summary>
        /// Milliseconds between timed flushes of the buffer; 0 leaves flushing to a full buffer
        /// and Close.
        /// </summary>
        private int autoFlushInterval = 0;
        private IExceptionHandler exceptionHandler = new DefaultExceptionHandler();
        /// <summary>
        /// Replaced, never changed in place, so Log reads it without the lock.
        /// </summary>
        private Logger[] children = NO_CHILDREN;

        private Event[] buffer;
        private int bufferCount;
        private System.Threading.Timer flushTimer;

        //--------------
        // PROPERTIES --
        //--------------

        public bool IsOpen {
            get {
                return !isClosed;
            }
        }

        public bool IsEnabled {
            get {
                return isEnabled;
            }
            set {
                isEnabled = value;
            }
        }

        /// <summary>
        /// Events below this level are dropped.
        /// </summary>
        public Level Level {
            get {
                return level;
            }
            set {
                if (value == null) {
                    throw new ArgumentNullException();
                }
                level = value;
            }
        }

        public bool IsContextEnabled {
            get {
                return isContextEnabled;
            }
            set {
                isContextEnabled = value;
            }
        }

        public bool IsBufferingEnabled {
            get {
                return isBufferingEnabled;
            }
            set {
                lock (monitor) {
                    if (IsOpen) {
                        throw new ApplicationException("Cannot set this property while the logger is open");
                    }
                    isBufferingEnabled = value;
                }
            }
        }

        /// <summary>
        /// The number of events kept before a buffered logger writes them; at least 1.
        /// </summary>
        public int BufferSize {
            get {
                return bufferSize;
            }
            set {
                lock (monitor) {
                    if (IsOpen) {
                        throw new ApplicationException("Cannot set this property while the logger is open");
                    }
                    bufferSize = Math.Max(1, value);
                }
            }
        }

        public int AutoFlushInterval {
            get {
                return autoFlushInterval;
            }
            set {
                lock (monitor) {
                    if (IsOpen) {
                        throw new ApplicationException("Cannot set this property while the logger is open");
                    }
                    autoFlushInterval = Math.Max(0, value);
                }
            }
        }

        public IExceptionHandler ExceptionHandler {
            get {
                return exceptionHandler;
            }
            set {
                if (value == null) {
                    throw new ArgumentNullException();
                }
                exceptionHandler = value;
            }
        }

        /// <summary>
        /// The formatter is bound to this logger (one logger per formatter) and must pass
        /// UpdateEventFormatter, else ArgumentException is thrown and the old one stays.
        /// </summary>
        public EventFormatter EventFormatter {
            get {
                return eventFormatter;
            }
            set {
                if (value == null) {
                    throw new ArgumentNullException();
                }
                lock (monitor) {
                    value.Logger = this;
                    if (!UpdateEventFormatter(value)) {
                        throw new ArgumentException("Invalid event formatter");
                    }
                    eventFormatter = value;
                }
            }
        }

        protected virtual bool UpdateEventFormatter(EventFormatter _eventFormatter) {
            return true;
        }

        /// <summary>
        /// Every event this logger accepts is also logged to the child, which filters it by its
        /// own settings; a child is opened and closed by its owner.
        /// </summary>
        public void AddChild(Logger _logger) {
            if (_logger == null) {
                throw new ArgumentNullException();
            }
            lock (monitor) {
                Logger[] _children = new Logger[children.Length + 1];
                children.CopyTo(_children, 0);
                _children[children.Length] = _logger;
                children = _children;
            }
        }

        //-------------------
        // OPEN AND CLOSE  --
        //-------------------

        /// <summary>
        /// Does nothing when already open. An exception from AcquireResources propagates and the
        /// logger stays closed.
        /// </summary>
        public void Open() {
            lock (monitor) {
                if (!isClosed) {
                    return;
                }
                if (eventFormatter == null) {
                    throw new ArgumentNullException("EventFormatter");
                }
                eventFormatter.Initialize();
                exceptionHandler.Open();
                try {
                    AcquireResources();
                }
                catch {
                    exceptionHandler.Close();
                    throw;
                }
                if (isBufferingEnabled) {
                    buffer = new Event[bufferSize];
                    bufferCount = 0;
                    if (autoFlushInterval > 0) {
                        flushTimer = new System.Threading.Timer(new System.Threading.TimerCallback(OnFlushTimer), null, autoFlushInterval, autoFlushInterval);
                    }
                }
                isClosed = false;
            }
        }

        /// <summary>
        /// Writes what the buffer holds while the resources are still there, then releases them.
        /// </summary>
        public void Close() {
            lock (monitor) {
                if (isClosed) {
                    return;
                }
                if (flushTimer != null) {
                    flushTimer.Dispose();
                    flushTimer = null;
                }
                Flush();
                buffer = null;
                try {
                    ReleaseResources();
                }
                catch (Exception e) {
                    exceptionHandler.Handle(new LoggerException(this, null, e));
                }
                exceptionHandler.Close();
                isClosed = true;
            }
        }

        protected virtual void AcquireResources() {
        }

        protected virtual void ReleaseResources() {
        }

        //-----------
        // LOGGING --
        //-----------

        public void LogVerbose(string _message, object _data) {
            Log(new Event(Level.Verbose, _message, _data));
        }

        public void LogInfo(string _message, object _data) {
            Log(new Event(Level.Info, _message, _data));
        }

        public void LogWarning(string _message, object _data) {
            Log(new Event(Level.Warning, _message, _data));
        }

        public void LogError(string _message, object _data) {
            Log(new Event(Level.Error, _message, _data));
        }

        public void LogFatal(string _message, object _data) {
            Log(new Event(Level.Fatal, _message, _data));
        }

        public void Log(Event _event) {
            if (_event == null || isClosed || !isEnabled || _event.Level < level) {
                return;
            }
            try {
                if (isContextEnabled) {
                    _event.FillContext();
                }
                Logger[] _children = children;
                for (int i = 0; i < _children.Length; i++) {
                    _children[i].Log(_event);
                }
                lock (monitor) {
                    if (isClosed) {
                        return;
                    }
                    if (buffer == null) {
                        Write(_event);
                    }
                    else {
                        buffer[bufferCount++] = _event;
                        if (bufferCount == buffer.Length) {
                            Flush();
                        }
                    }
                }
            }
            catch (LoggerException e) {
                exceptionHandler.Handle(e);
            }
            catch (Exception e) {
                exceptionHandler.Handle(new LoggerException(this, _event, e));
            }
        }

        /// <summary>
        /// Called with the monitor held. A failed batch is reported once, with no single event.
        /// </summary>
        private void Flush() {
            if (bufferCount == 0) {
                return;
            }
            try {
                Write(buffer, bufferCount);
            }
            catch (LoggerException e) {
                exceptionHandler.Handle(e);
            }
            catch (Exception e) {
                exceptionHandler.Handle(new LoggerException(this, null, e));
            }
            Array.Clear(buffer, 0, bufferCount);
            bufferCount = 0;
        }

        private void OnFlushTimer(object state) {
            lock (monitor) {
                if (!isClosed) {
                    Flush();
                }
            }
        }

        protected abstract void Write(Event _event);

        /// <summary>
        /// Writes the first length events one by one; a failing event is reported and the rest
        /// are still written.
        /// </summary>
        protected virtual void Write(Event[] events, int length) {
            for (int i = 0; i < length; i++) {
                try {
                    Write(events[i]);
                }
                catch (LoggerException e) {
                    exceptionHandler.Handle(e);
                }
                catch (Exception e) {
                    exceptionHandler.Handle(new LoggerException(this, events[i], e));
                }
            }
        }
    }
}
