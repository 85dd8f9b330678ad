/*
 * Abstract base for turning an Event into text; it holds what every concrete formatter shares: a
 * DataFormatter for the event's data, an encoding, a prefix and a suffix, and a one-time link to a
 * Logger. Each property setter takes the monitor lock and first asks a virtual Update hook. The
 * default hooks accept every value; an override can refuse one, which makes the setter throw and
 * keeps the old value, or it can rebuild its own state. GetLocalTimeZone picks between two zone
 * strings by month and day.
 */
namespace GALVETIX.Common.Logger.Logging {

    /// <summary>
    /// EventFormatter is an abstract class which defines the interface for formatting
    /// event objects (NS.Common.Logger.Logging.Event) and their associated data into some type
    /// of format (String, XML, byte[], MSMQMessage, etc.)  This is the key extensibility point for a Logger. 
    /// This class implements a member of the "Chain of Responsibility" pattern, where each
    /// EventFormatter instance is a link in a chain.  When the formatter gets an Event to
    /// format, it first does a little of the work, and then it delegates to the next Formatter in
    /// the chain, which will format some more.   Using this approach, one
    /// traverses the chain upward to string formatters to produce a string.
    /// </summary>
    public abstract class EventFormatter {
        /// <summary>
        /// Zone strings that GetLocalTimeZone chooses between.
        /// </summary>
        private static string timeZone = GALVETIX.Common.Logger.Logging.Common.Constants.ISO_8601_TIME_ZONE;
        private static string daylightSavingsTimeZone = GALVETIX.Common.Logger.Logging.Common.Constants.ISO_8601_DAYLIGHT_SAVINGS_TIME_ZONE;

        /// <summary>
        /// The Logger associated with this EventFormatter
        /// </summary>
        private GALVETIX.Common.Logger.Logging.Logger logger = null;

        /// <summary>
        /// How to convert the data portion of an Event to a textual or byte[] version.  EventFormatter
        /// will delegate this process to an assigned DataFormatter instance.
        /// </summary>
        protected DataFormatter dataFormatter;

        /// <summary>
        /// Encoding used when needing to work with textual data in a certain encoding
        /// </summary>
        protected System.Text.Encoding encoding = System.Text.Encoding.UTF8;

        /// <summary>
        /// Prefix is added to each event before its data is added.
        /// </summary>
        protected string prefix = null;

        /// <summary>
        /// Suffix is added to each event (ie &lt;CR&gt;&lt;LF&gt;)
        /// </summary>
        protected string suffix = null;

        /// <summary>
        /// Used to synchronize access to this EventFormatter instance
        /// </summary>
        protected object monitor = new object();

        // You'd be insane to call this constructor explicitly.
        protected EventFormatter() {
        }

        /// <summary>
        /// Formats an Event (possibly in conjuction with the Context in which occured). 
        /// </summary>
        /// <param name="_event"></param>
        /// <returns></returns>
        public abstract string Format(GALVETIX.Common.Logger.Logging.Event _event);

        /// <summary>
        /// Should return a reference to the current DataFormatter instance.
        /// </summary>
        public DataFormatter DataFormatter {
            get {
                return dataFormatter;
            }
            // Copies the new formatter before taking the lock, then keeps that copy only if
            // UpdateDataFormatter accepts it. A refusal throws ArgumentException and the previous
            // formatter stays; null throws ArgumentNullException.
            set {
                if (value == null) {
                    throw new System.ArgumentNullException();
                }

                DataFormatter _dataFormatter = value.Copy();
                lock (monitor) {
                    if (UpdateDataFormatter(_dataFormatter)) {
                        dataFormatter = _dataFormatter;
                    } else {
                        throw new System.ArgumentException("Invalid data formatter");
                    }
                }
            }
        }

        /// <summary>
        /// Prefix is a string that can be added before the event is added.  (The Prefix
        /// is prepended by the formatter prior to adding the event's message and data. 
        /// </summary>
        public string Prefix {
            get {
                return prefix;
            }
            // Null is accepted. If the hook refuses the value, ApplicationException is thrown and
            // the field is unchanged.
            set {
                lock (monitor) {
                    if (UpdatePrefix(value)) {
                        prefix = value;
                    } else {
                        throw new System.ApplicationException("Invalid operation");
                    }
                }
            }
        }

        /// <summary>
        /// Called under the lock before the field changes, so an override still sees the old prefix
        /// in the field.
        /// </summary>
        protected virtual bool UpdatePrefix(string _newPrefix) {
            return true;
        }

        /// <summary>
        /// Suffix is added after the event is added (i.e. "&lt;CRNL&gt; if you are adding
        /// lines to a log file
        /// </summary>
        public string Suffix {
            get {
                return suffix;
            }
            set {
                lock (monitor) {
                    if (UpdateSuffix(value)) {
                        suffix = value;
                    } else {
                        throw new System.ApplicationException("Invalid operation");
                    }
                }
            }
        }

        /// <summary>
        /// Called before suffix is assigned, so an override that reads the suffix field sees the
        /// previous value; returning false makes the Suffix setter throw.
        /// </summary>
        protected virtual bool UpdateSuffix(string _newSuffix) {
            return true;
        }

        protected virtual bool UpdateDataFormatter(DataFormatter _newDataFormatter) {
            return true;
        }

        /// <summary>
        /// By default there is no text before or after a list of events; subclasses may return
        /// wrapping text.
        /// </summary>
        public virtual string GetEventListHeader() {
            return null;
        }

        public virtual string GetEventListFooter() {
            return null;
        }

        public virtual void Initialize() {
        }

        /// <summary>
        /// Gets/Sets the current encoding.
        /// </summary>
        public System.Text.Encoding Encoding {
            get {
                return encoding;
            }
            // Requires a non-null value and the hook's approval, then stores the value and passes
            // it to the current data formatter, if one is set, so that both use the same encoding.
            set {
                if (value == null) {
                    throw new System.ArgumentNullException();
                }
                lock (monitor) {
                    if (!UpdateEncoding(value)) {
                        throw new System.ArgumentException("Invalid encoding");
                    }
                    encoding = value;
                    if (dataFormatter != null)
                        dataFormatter.Encoding = encoding;
                }
            }
        }

        protected virtual bool UpdateEncoding(System.Text.Encoding _newEncoding) {
            return true;
        }

        /// <summary>
        /// Write-only and one-shot: null is ignored, the first non-null logger is kept, and any
        /// later non-null assignment throws InvalidOperationException.
        /// </summary>
        public GALVETIX.Common.Logger.Logging.Logger Logger {
            set {
                lock (monitor) {
                    if (value == null) {
                        return;
                    }
                    if (logger != null) {
                        throw new System.InvalidOperationException("An EventFormatter instance can only be used with one logger.  (Try using Copy() to create a deep copy)");
                    }
                    this.logger = value;
                }
            }
        }

        /// <summary>
        /// Maps a month from 1 to 12 and a day to one of the two zone strings.
        /// daylightSavingsTimeZone is returned for January to March, April 1 and 2, October 30
        /// onward, November and December. timeZone is returned for April 3 through October 29 and
        /// for any month outside 1 to 12. Example: month 4 with day 2 gives
        /// daylightSavingsTimeZone, and with day 3 gives timeZone.
        /// </summary>
        protected static string GetLocalTimeZone(int month, int day) {
            switch (month) {
            case 1:
            case 2:
            case 3: {
                    return daylightSavingsTimeZone;
                }
            case 4: {
                    if (day > 2) {
                        return timeZone;
                    } else {
                        return daylightSavingsTimeZone;
                    }
                }
            case 5:
            case 6:
            case 7:
            case 8:
            case 9: {
                    return timeZone;
                }
            case 10: {
                    if (day < 30) {
                        return timeZone;
                    } else {
                        return daylightSavingsTimeZone;
                    }
                }
            case 11:
            case 12: {
                    return daylightSavingsTimeZone;
                }
            default: {
                    return timeZone;
                }
            }
        }
    }
}
