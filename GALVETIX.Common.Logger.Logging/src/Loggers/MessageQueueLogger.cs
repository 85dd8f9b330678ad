/*
 * Sends each logged event to an MSMQ queue as a message whose body is the event formatted as XML
 * and whose label, when a summary pattern is set, is a short summary. The queue path is the server
 * address, a backslash and the queue name; changing either rebuilds it and reopens the queue
 * through InitializeQueue, which also tries to create it. Queue access is serialized on
 * queueMonitor, separate from the base monitor, and a failed send drops the queue so the next
 * Write reopens it.
 */
using System;
using GALVETIX.Common.Logger.Logging.Common.Pattern.Patterns;
using System.Messaging;
using GALVETIX.Common.Logger.Logging.EventFormatters;

namespace GALVETIX.Common.Logger.Logging.Loggers {

	public sealed class MessageQueueLogger : Logger {
		private const string BLANK_STRING = "";
		private const string PERIOD       = ".";
		private const string ELLIPSIS     = "...";

		private string serverAddress;
		private string queueName;
		private string queuePath;
		private string summaryPatternSource;
		private SummaryPattern  summaryPattern;
		private MessageQueue    queue;
		/// <summary>
		/// Guards queue and queuePath; InitializeQueue locks it again, which Monitor allows for the
		/// same thread.
		/// </summary>
		private object          queueMonitor = new Object();

		//------------------
		// CONSTRUCTORS   --
		//------------------

		private MessageQueueLogger() {}

		public MessageQueueLogger(
			string _serverAddress,
			string _queueName,
			string _summaryPattern) {
			if (_serverAddress == null || _queueName == null || _summaryPattern == null) {
				throw new ArgumentNullException();
			}
			// Each setter rebuilds queuePath and calls InitializeQueue, so while ServerAddress
			// runs here queueName is still null and the path ends in a bare backslash until
			// QueueName rebuilds it.
			ServerAddress      = _serverAddress;
			QueueName          = _queueName;
			eventFormatter     = new XMLEventFormatter();
			summaryPatternSource = _summaryPattern;
			summaryPattern     = new SummaryPattern(summaryPatternSource);
			IsContextEnabled   = true;
		}

		public MessageQueueLogger(
			string _serverAddress,
			string _queueName) {
			if (_serverAddress == null || _queueName == null) {
				throw new ArgumentNullException();
			}
			ServerAddress      = _serverAddress;
			QueueName          = _queueName;
			eventFormatter     = new XMLEventFormatter();
			summaryPatternSource = "[{sn:uc}][{an:uc}][{ln:uc,1w}] {msg:30l}";
			summaryPattern     = new SummaryPattern(summaryPatternSource);
			IsContextEnabled   = true;
		}

		public MessageQueueLogger(string _queueName) {
			if (_queueName == null) {
				throw new ArgumentNullException();
			}
			// Assigns the field directly, "." naming the local machine in MSMQ paths, so the queue
			// is first opened only once QueueName is set.
			serverAddress    = PERIOD;
			QueueName        = _queueName;
			eventFormatter   = new XMLEventFormatter();
			summaryPatternSource = "[{sn:uc}][{an:uc}][{ln:uc,1w}] {msg:30l}";
			summaryPattern   = new SummaryPattern(summaryPatternSource);
			IsContextEnabled = true;
		}

		//--------------
		// PROPERTIES --
		//--------------

		public string ServerAddress {
			get {
				return serverAddress;
			}
			set {
				// Null falls back to the local machine, and a blank value throws before any state
				// changes; "." with queue name "logs" gives the path ".\logs".
				if (value == null) {
					value = PERIOD;
				}
				value = value.Trim();
				if (value.Equals(BLANK_STRING)) {
					throw new ArgumentException("Invalid value (must contain non-whitespace characters)");
				}
				lock (queueMonitor) {
					serverAddress = value;
					queuePath     = serverAddress + '\\' + queueName;
					InitializeQueue();
				}
			}
		}

		public string SummaryPattern {
			get {
				return summaryPatternSource;
			}
			set {
				lock (monitor) {
					// Null removes the label, so Write then sends messages without one.
					if (value == null) {
						summaryPatternSource = null;
						summaryPattern = null;
					}
					else {
						SummaryPattern _summaryPattern = new SummaryPattern(value); // if exception thrown, don't change anything
						summaryPatternSource = value;
						summaryPattern = _summaryPattern;
					}
				}
			}
		}

		public string QueueName {
			get {
				return queueName;
			}
			set {
				if (value == null) {
					throw new ArgumentNullException();
				}
				value = value.Trim();
				if (value.Equals(BLANK_STRING)) {
					throw new ArgumentException("Invalid value (must contain non-whitespace characters)");
				}
				lock (queueMonitor) {
					queueName = value;
					queuePath = serverAddress + '\\' + queueName;
					InitializeQueue();
				}
			}
		}

		private void InitializeQueue() {
			lock (queueMonitor) {
				// Any open queue is closed first, so switching paths never leaves the old handle
				// open.
				if (queue != null) {
					try {
						queue.Close();
					}
					catch {}
					queue = null;
				}
				try {
					MessageQueue.Create(queuePath);
				}
				catch {}   // (throws if the queue already exists)
				try {
					queue = new MessageQueue(queuePath);
					// The formatter targets string because message bodies are the formatted text.
					queue.Formatter = new System.Messaging.XmlMessageFormatter(new System.Type[] { typeof(string) });
				}
				catch (Exception e) {
					try {
						queue.Close();
					}
					catch {}
					queue = null;
					throw new System.ApplicationException("Couldn't open queue at '" + queuePath + "': " + e.GetType().FullName + ": " + e.Message);
				}
			}
		}

		//-----------------------
		// RESOURCE ALLOCATION --
		//-----------------------

		protected override void AcquireResources() {
			InitializeQueue();
		}
		
		protected override void ReleaseResources() {
			lock (queueMonitor) {
				if (queue != null) {
					try {
						queue.Close();
					}
					catch {}
					queue = null;
				}
			}
		}

		//---------
		// WRITE --
		//---------

		protected override void Write(Event _event) {
			// A null event is dropped silently.
			if (_event == null) {
				return;
			}
			Message message;
			lock (queueMonitor) {
				// queue is null after a failed send or a failed InitializeQueue, so it is reopened
				// here; if that throws, its exception propagates unchanged.
				if (queue == null) {
					InitializeQueue();
				}
				try {
					message = new Message();
					message.Body = eventFormatter.Format(_event);
					if (summaryPattern != null) {
						message.Label = summaryPattern.Format(_event);
					}
					queue.Send(message);
				}
				catch (Exception e) {
					try {
						queue.Close();
					}
					catch {}
					queue = null;
					throw new System.ApplicationException("Couldn't send message (" + e.GetType().FullName + ": " + e.Message + ")");
				}
			}
		}
	}

}
