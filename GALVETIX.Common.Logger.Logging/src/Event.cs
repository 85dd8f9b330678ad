/*
 * One logged occurrence: a level, a message, optional data, category and code, the local time it
 * was made and a process-wide sequence number. A Logger with IsContextEnabled fills the context
 * (application, machine, user, thread) on the thread that logs it; Properties holds named values a
 * caller attaches, which a pattern prints with {prop:name}.
 */
using System;
using System.Collections;
using System.Threading;

namespace GALVETIX.Common.Logger.Logging {

    public sealed class Event {
        private static long lastID = 0;

        private Level level;
        private string message;
        private object data;
        private DateTime timestamp;
        private string category;
        private string code;
        private long id;
        private Hashtable properties;

        private string applicationName;
        private string systemName;
        private string userName;
        private string threadName;
        private string threadPriority;

        public Event(Level _level, string _message, object _data) : this(_level, _message, _data, null, null) {
        }

        public Event(Level _level, string _message, object _data, string _category, string _code) {
            if (_level == null) {
                throw new ArgumentNullException();
            }
            level = _level;
            message = _message;
            data = _data;
            category = _category;
            code = _code;
            timestamp = DateTime.Now;
            id = Interlocked.Increment(ref lastID);
        }

        public Level Level {
            get {
                return level;
            }
        }

        public string Message {
            get {
                return message;
            }
        }

        public object Data {
            get {
                return data;
            }
        }

        public DateTime Timestamp {
            get {
                return timestamp;
            }
        }

        public string Category {
            get {
                return category;
            }
        }

        public string Code {
            get {
                return code;
            }
        }

        public long ID {
            get {
                return id;
            }
        }

        public IDictionary Properties {
            get {
                if (properties == null) {
                    properties = new Hashtable();
                }
                return properties;
            }
        }

        public string ApplicationName {
            get {
                return applicationName;
            }
        }

        public string SystemName {
            get {
                return systemName;
            }
        }

        public string UserName {
            get {
                return userName;
            }
        }

        public string ThreadName {
            get {
                return threadName;
            }
        }

        public string ThreadPriority {
            get {
                return threadPriority;
            }
        }

        internal object GetProperty(string name) {
            return properties == null ? null : properties[name];
        }

        /// <summary>
        /// Called by Logger.Log on the logging thread; an event passed on to child loggers is
        /// filled once. An unnamed thread is named by its managed id.
        /// </summary>
        internal void FillContext() {
            if (applicationName != null) {
                return;
            }
            Thread thread = Thread.CurrentThread;
            systemName = Environment.MachineName;
            userName = Environment.UserName;
            threadName = thread.Name != null ? thread.Name : thread.ManagedThreadId.ToString();
            threadPriority = thread.Priority.ToString();
            applicationName = AppDomain.CurrentDomain.FriendlyName;
        }
    }
}
