/*
 * Exercises the loggers that need an outside peer: DatabaseLogger against a SQLite file,
 * EmailLogger against a Python SMTP sink process, and MessageQueueLogger against a RabbitMQ broker
 * through Mono's System.Messaging. Each test instance gets its own temporary folder. The
 * constructor creates it and Dispose deletes it recursively. It holds the database, the sink
 * script and the received mail. Helpers poll for a condition, probe a TCP port, split a saved mail
 * into headers and body, and create and read the log table.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Messaging;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using GALVETIX.Common.Logger.Logging;
using GALVETIX.Common.Logger.Logging.EventFormatters;
using GALVETIX.Common.Logger.Logging.Exceptions;
using GALVETIX.Common.Logger.Logging.Loggers;
using Mono.Data.Sqlite;
using Xunit;

namespace GALVETIX.Tests
{
   // The loggers of 004 that need a peer: a SQLite database, an SMTP server, a RabbitMQ broker.
   public class LoggerServerTests : IDisposable
   {
      /// <summary>
      /// The "N" format gives the GUID as 32 hex digits without dashes, so each instance gets a
      /// folder of its own.
      /// </summary>
      private readonly string dir = Path.Combine( Path.GetTempPath(), "loggerservertests-" + Guid.NewGuid().ToString( "N" ) );

      public LoggerServerTests()
      {
         Directory.CreateDirectory( dir );
      }

      public void Dispose()
      {
         Directory.Delete( dir, true );
      }

      // Python's smtpd on 127.0.0.1:25 (Mono's System.Web.Mail always dials port 25, which takes root),
      // keeping each message with its envelope recipients as n.eml in the folder.
      private const string SMTP_SINK = @"
import asyncore, os, smtpd, sys
class Sink(smtpd.SMTPServer):
    def process_message(self, peer, mailfrom, rcpttos, data, **kw):
        path = os.path.join(sys.argv[1], '%d.eml' % len(os.listdir(sys.argv[1])))
        with open(path + '.tmp', 'wb') as f:
            f.write(('RCPT: %s\n' % ','.join(rcpttos)).encode() + data)
        os.rename(path + '.tmp', path)
Sink(('127.0.0.1', 25), None)
asyncore.loop()
";

      /// <summary>
      /// Polls up to 100 times with 100 ms pauses, about ten seconds, then returns silently even if
      /// the condition is still false; the caller's later assertions then fail instead.
      /// </summary>
      private static void WaitFor( Func<bool> condition )
      {
         for ( int i = 0; i < 100 && !condition(); i++ )
            Thread.Sleep( 100 );
      }

      /// <summary>
      /// A connection that succeeds means something accepts on the port; a refused connection
      /// raises SocketException and gives false, and the client is disposed at once either way.
      /// </summary>
      private static bool IsListening( int port )
      {
         try
         {
            using ( new TcpClient( "127.0.0.1", port ) )
               return true;
         }
         catch ( SocketException )
         {
            return false;
         }
      }

      /// <summary>
      /// The sink writes a "RCPT:" line followed by the raw message, so the first blank line ends
      /// the headers; the result is headers then body, and a file without "\n\n" makes Substring
      /// throw.
      /// </summary>
      private static string[] ReadMail( string path )
      {
         string text = File.ReadAllText( path );
         int body = text.IndexOf( "\n\n" );
         return new[] { text.Substring( 0, body ), text.Substring( body + 2 ) };
      }

      /// <summary>
      /// A separate setup connection creates the table and is closed, and a new unopened connection
      /// on the same file is returned for the logger or the test to open.
      /// </summary>
      private SqliteConnection CreateLogDatabase()
      {
         string connectionString = "Data Source=" + Path.Combine( dir, "log.db" );
         using ( var setup = new SqliteConnection( connectionString ) )
         {
            setup.Open();
            using ( var command = new SqliteCommand( "CREATE TABLE log (level TEXT, msg TEXT, data TEXT)", setup ) )
               command.ExecuteNonQuery();
         }
         return new SqliteConnection( connectionString );
      }

      /// <summary>
      /// Needs an already open connection; ordering by rowid returns the rows in insertion order,
      /// each as a three-string array.
      /// </summary>
      private ArrayList ReadRows( SqliteConnection connection )
      {
         var rows = new ArrayList();
         using ( var reader = new SqliteCommand( "SELECT level, msg, data FROM log ORDER BY rowid", connection ).ExecuteReader() )
            while ( reader.Read() )
               rows.Add( new[] { reader.GetString( 0 ), reader.GetString( 1 ), reader.GetString( 2 ) } );
         return rows;
      }

      [Fact]
      public void DatabaseLogger_InsertsEachEventAndReopensAClosedConnection()
      {
         SqliteConnection connection = CreateLogDatabase();
         // The {ln}, {msg} and {data} placeholders are filled per event; the apostrophe in "it's
         // one" must reach the table intact inside the quoted SQL literal.
         var logger = new DatabaseLogger( connection, "INSERT INTO log VALUES ('{ln}', '{msg}', '{data}')" );
         logger.Open();
         logger.LogInfo( "it's one", 5 );
         // Closing the connection between events checks that the logger reopens it; ReadRows then
         // reads on the connection the logger left open.
         connection.Close();
         logger.LogError( "two", null );
         ArrayList rows = ReadRows( connection );
         logger.Close();

         Assert.Equal( 2, rows.Count );
         var first = (string[]) rows[ 0 ];
         // The integer data 5 is stored as a typed XML element, trimmed here because the formatter
         // may add surrounding whitespace; null data is stored as an empty string.
         Assert.Equal( "Info|it's one|<data type=\"integer\">5</data>", first[ 0 ] + "|" + first[ 1 ] + "|" + first[ 2 ].Trim() );
         Assert.Equal( new[] { "Error", "two", "" }, rows[ 1 ] );
         // A DatabaseLogger built without a connection refuses to open.
         Assert.Throws<ApplicationException>( () => new DatabaseLogger().Open() );
      }

      [Fact]
      public void DatabaseLogger_WritesABufferedBatchInATransaction()
      {
         SqliteConnection connection = CreateLogDatabase();
         // {lid} is the level's number, 3 for Warning here, and {event} writes the whole event as
         // XML; a buffer of ten holds both events, so the table stays empty until Close.
         var logger = new DatabaseLogger( connection )
         {
            SQLPattern = "INSERT INTO log VALUES ('{lid}', '{msg}', '{event}')",
            IsTransactionEnabled = true, IsBufferingEnabled = true, BufferSize = 10
         };
         logger.Open();
         logger.LogInfo( "a", null );
         logger.LogWarning( "b", new[] { "x" } );
         Assert.Empty( ReadRows( connection ) );
         logger.Close();

         // Close leaves the connection closed, so the test opens it again to read the flushed
         // batch.
         connection.Open();
         ArrayList rows = ReadRows( connection );
         connection.Close();
         Assert.Equal( 2, rows.Count );
         var doc = new XmlDocument();
         doc.LoadXml( ( (string[]) rows[ 1 ] )[ 2 ] );
         Assert.Equal( "Warning", doc.DocumentElement.GetAttribute( "level" ) );
         Assert.Equal( "x", doc.DocumentElement[ "data" ].InnerText.Trim() );
         Assert.Equal( "3", ( (string[]) rows[ 1 ] )[ 0 ] );

         // a batch whose connection does not open goes to the exception handler
         var handler = new LoggerTests.RecordingHandler();
         logger.ExceptionHandler = handler;
         logger.Open();
         logger.LogInfo( "lost", null );
         connection.Close();
         // A data source in a folder that does not exist cannot be opened, so the buffered event
         // fails when Close flushes it.
         connection.ConnectionString = "Data Source=" + Path.Combine( dir, "missing", "log.db" );
         logger.Close();
         // The failed flush produces exactly one LoggerException at the handler, and Close itself
         // does not throw.
         Assert.IsType<LoggerException>( Assert.Single( handler.Exceptions ) );
      }

      [Fact]
      public void EmailLogger_SendsEventsThroughSmtpWithTheTemplateTheirFilterChooses()
      {
         // a pattern formatter given before any template becomes the body of the template set later
         var plain = new EmailLogger { EventFormatter = new PatternEventFormatter( "{msg}!" ) };
         plain.DefaultEmailTemplate = new EmailTemplate( "a@app.test", "b@example.test", null, null, "s", "body" );
         Assert.Equal( "{msg}!", plain.DefaultEmailTemplate.Body );

         // The sink receives "mail" as a path relative to its working directory, which is the same
         // folder as mailDir.
         string mailDir = Directory.CreateDirectory( Path.Combine( dir, "mail" ) ).FullName;
         File.WriteAllText( Path.Combine( dir, "sink.py" ), SMTP_SINK );
         // "-W ignore" turns off Python's warnings so they do not disturb the sink.
         using ( Process smtp = Process.Start( new ProcessStartInfo( "python3", "-W ignore sink.py mail" ) { WorkingDirectory = dir, UseShellExecute = false } ) )
         {
            try
            {
               // The logger sends only once the sink accepts connections on port 25.
               WaitFor( () => IsListening( 25 ) );
               // Recipients come from the third to fifth arguments: ops, then {code} filled with
               // the event code "team", then audit; only ops appears in the To header. The subject
               // "{msg:10l}" keeps ten characters and adds "...", so "disk is nearly full" becomes
               // "disk is ne...".
               var logger = new EmailLogger( "127.0.0.1", "{cat}@app.test", "ops@example.test", "{code}@example.test", "audit@example.test",
                  "[{ln:uc}] {msg:10l}", "\n{msg}\n{data}" );
               // Events accepted by FatalFilter use this template instead, so the fatal mail goes
               // only to the pager address with subject "FATAL down".
               logger.AddEmailTemplate( new EmailTemplate( "app@app.test", "pager@example.test", null, null, "FATAL {msg}", "{msg}" ), new FatalFilter() );
               logger.Open();
               // The sink numbers files by how many are already in the folder, so the three mails
               // arrive as 0.eml (Error, Importance high), 1.eml (Fatal) and 2.eml (Verbose,
               // Importance low).
               logger.Log( new Event( Level.Error, "disk is nearly full", new Hashtable { { "free", 3 } }, "storage", "team" ) );
               logger.LogFatal( "down", null );
               logger.Log( new Event( Level.Verbose, "low", null, "cpu", "dev" ) );
               logger.Close();
               // The sink writes each mail to a .tmp file and renames it, so only complete mails
               // match *.eml.
               WaitFor( () => Directory.GetFiles( mailDir, "*.eml" ).Length == 3 );
            }
            finally
            {
               // The sink is killed even when sending fails, which frees port 25 for later runs.
               smtp.Kill();
               smtp.WaitForExit();
            }
         }
         string[] error = ReadMail( Path.Combine( mailDir, "0.eml" ) );
         foreach ( string header in new[] { "RCPT: ops@example.test,team@example.test,audit@example.test", "From: <storage@app.test>",
                                            "To: <ops@example.test>", "Subject: [ERROR] disk is ne...", "Importance: high" } )
            Assert.Contains( header, error[ 0 ].Split( '\n' ) );
         // The body pattern puts a line break before the message, and the Hashtable data is
         // rendered as "free: 3".
         Assert.Equal( "\ndisk is nearly full\nfree: 3", error[ 1 ].TrimEnd() );
         string[] fatal = ReadMail( Path.Combine( mailDir, "1.eml" ) );
         Assert.StartsWith( "RCPT: pager@example.test\nFrom: <app@app.test>\nTo: <pager@example.test>\nSubject: FATAL down\n", fatal[ 0 ] );
         Assert.Contains( "Importance: low", ReadMail( Path.Combine( mailDir, "2.eml" ) )[ 0 ] );
      }

      [Fact]
      public void MessageQueueLogger_SendsTheXmlEventLabelledBySummaryToRabbitMQ()
      {
         // Mono's System.Messaging reaches RabbitMQ (on 127.0.0.1:5672, started by .ci/run) through this provider.
         Environment.SetEnvironmentVariable( "MONO_MESSAGING_PROVIDER", "Mono.Messaging.RabbitMQ.RabbitMQMessagingProvider,Mono.Messaging.RabbitMQ" );
         // A unique queue name keeps runs from reading each other's messages.
         string name = "galvetix-logger-" + Guid.NewGuid().ToString( "N" );
         var logger = new MessageQueueLogger( "127.0.0.1", name );
         // Declaring string as the target type lets the formatter read the body back as the XML
         // text of the event.
         var queue = new MessageQueue( "127.0.0.1\\" + name ) { Formatter = new XmlMessageFormatter( new[] { typeof( string ) } ) };
         logger.Open();
         logger.LogWarning( "the queue logger sends this message with a long text", 7 );
         logger.Close();

         // Receive waits up to ten seconds, and the queue is deleted before the assertions so a
         // failing assertion does not leave it behind.
         Message message = queue.Receive( TimeSpan.FromSeconds( 10 ) );
         MessageQueue.Delete( queue.Path );
         // The label is machine name and AppDomain name in upper case, the level letter, then the
         // message cut to 30 characters plus "...": "the queue logger sends this me...".
         Assert.Equal( "[" + Environment.MachineName.ToUpperInvariant() + "][" + AppDomain.CurrentDomain.FriendlyName.ToUpperInvariant()
            + "][W] the queue logger sends this me...", message.Label );
         var doc = new XmlDocument();
         doc.LoadXml( (string) message.Body );
         Assert.Equal( "Warning", doc.DocumentElement.GetAttribute( "level" ) );
         // The event's context element carries the current user name, and the data element holds
         // the integer 7 as text.
         Assert.Equal( Environment.UserName, doc.DocumentElement[ "context" ].GetAttribute( "user" ) );
         Assert.Equal( "7", doc.DocumentElement[ "data" ].InnerText );
      }

      private class FatalFilter : Filter
      {
         /// <summary>
         /// Lets only Fatal and higher levels through.
         /// </summary>
         public override bool Accepts( Event e ) { return e.Level >= Level.Fatal; }
      }
   }
}
