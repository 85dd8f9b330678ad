/*
 * A failure to write an event, naming the logger and the event (null for a whole batch) with the
 * original exception inside.
 */
using System;

namespace GALVETIX.Common.Logger.Logging.Exceptions
{
    public class LoggerException : ApplicationException
    {
        private Logger logger;
        private Event _event;

        public LoggerException(Logger logger, Event _event, Exception inner)
            : base("Logger " + (logger == null ? "(none)" : logger.GetType().Name) + " failed to write"
                   + (_event == null ? "" : " event " + _event.ID)
                   + (inner == null ? "" : ": " + inner.Message), inner)
        {
            this.logger = logger;
            this._event = _event;
        }

        public Logger Logger
        {
            get { return logger; }
        }

        public Event Event
        {
            get { return _event; }
        }
    }
}
