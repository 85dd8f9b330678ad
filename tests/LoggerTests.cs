/*
 * Tests the logging library's parts that need no outside peer: console, debug, file and composite
 * loggers, the Logger base class's level filtering, buffering, timed flushing and error handling,
 * the pattern, simple and XML event formatters, the XML, flat and tree data formatters, and
 * FileLoggerHelper. Small nested types record what a logger writes, what its exception handler
 * receives and what a trace listener sees, and one adds a custom XML type formatter. Each test
 * instance works in a fresh temporary folder that the constructor creates and Dispose deletes.
 * Read returns null for a missing file, so a file's absence can be asserted as a value.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using GALVETIX.Common.Logger.Logging;
using GALVETIX.Common.Logger.Logging.DataFormatters;
using GALVETIX.Common.Logger.Logging.EventFormatters;
using GALVETIX.Common.Logger.Logging.Exceptions;
using GALVETIX.Common.Logger.Logging.Helpers;
using GALVETIX.Common.Logger.Logging.Loggers;
using GALVETIX.Common.Logger.Logging.Xml;
using Xunit;

namespace GALVETIX.Tests
{
   public class LoggerTests : IDisposable
   {
      private readonly string dir = Path.Combine( Path.GetTempPath(), "loggertests-" + Guid.NewGuid().ToString( "N" ) );

      public LoggerTests()
      {
         Directory.CreateDirectory( dir );
      }

      public void Dispose()
      {
         Directory.Delete( dir, true );
      }

      // A logger that keeps what it writes; it throws for the message "bad".
      private class RecordingLogger : Logger
      {
         public readonly ArrayList Lines = new ArrayList();

         public RecordingLogger( string pattern )
         {
            // Write formats through this protected field, so a formatter assigned later through
            // EventFormatter changes what gets recorded.
            eventFormatter = new PatternEventFormatter( pattern );
         }

         protected override void Write( Event e )
         {
            // The IOException lets tests see how the base class wraps a failed write.
            if ( e.Message == "bad" )
               throw new IOException( "disk gone" );
            Lines.Add( eventFormatter.Format( e ) );
         }
      }

      /// <summary>
      /// Internal so LoggerServerTests can reuse it; Open and Close do nothing.
      /// </summary>
      internal class RecordingHandler : IExceptionHandler
      {
         public readonly ArrayList Exceptions = new ArrayList();
         public void Handle( LoggerException exception ) { Exceptions.Add( exception ); }
         public void Open() { }
         public void Close() { }
      }

      /// <summary>
      /// Both overrides add the bare message, so each Write or WriteLine call gives exactly one
      /// entry with no line break.
      /// </summary>
      private class RecordingListener : TraceListener
      {
         public readonly ArrayList Lines = new ArrayList();
         public override void Write( string message ) { Lines.Add( message ); }
         public override void WriteLine( string message ) { Lines.Add( message ); }
      }

      /// <summary>
      /// Registered for Version under the "version" descriptor; the XML formatter escapes its angle
      /// brackets, giving v&amp;lt;1.2&amp;gt;.
      /// </summary>
      private class VersionFormatter : TypeFormatter
      {
         public override Type SupportedType => typeof( Version );
         public override string SupportedTypeDescriptor => "version";
         public override string Format( object o ) { return "v<" + o + ">"; }
         public override TypeFormatter Copy() { return new VersionFormatter(); }
      }

      private static string Read( string path )
      {
         return File.Exists( path ) ? File.ReadAllText( path ) : null;
      }

      [Fact]
      public void ConsoleLogger_WritesFormattedEventsToConsoleOut()
      {
         var output = new StringWriter();
         TextWriter old = Console.Out;
         // Console output is redirected and restored in finally so that other tests' output is not
         // captured.
         Console.SetOut( output );
         try
         {
            var logger = new ConsoleLogger( "[{ln}] {msg}: {data}" );
            logger.LogWarning( "disk low", 5 );
            logger.Close();
         }
         finally
         {
            Console.SetOut( old );
         }
         // The pattern's output is followed by a line terminator, and the integer data prints as
         // plain "5".
         Assert.Equal( "[Warning] disk low: 5" + Environment.NewLine, output.ToString() );
      }

      [Fact]
      public void DebugLogger_WritesToDebugUnderTheEventOrDefaultCategoryAtClose()
      {
         var listener = new RecordingListener();
         Debug.Listeners.Add( listener );
         try
         {
            // The category " app " is trimmed to "app" in the output, and an event with its own
            // category "db" uses that one instead.
            var logger = new DebugLogger { DefaultCategory = " app " };
            logger.Open();
            logger.Log( new Event( Level.Info, "one", null ) );
            logger.Log( new Event( Level.Info, "two", null, "db", null ) );
            // Nothing reaches the Debug listeners until the logger is closed.
            Assert.Empty( listener.Lines );
            logger.Close();
         }
         finally
         {
            Debug.Listeners.Remove( listener );
         }
         Assert.Equal( new object[] { "app: one", "db: two" }, listener.Lines.ToArray() );
      }

      [Theory]
      [InlineData( true, false )]
      [InlineData( false, false )]
      [InlineData( false, true )]
      public void FileLogger_AppendsToAStaticPath( bool buffered, bool closing )
      {
         string path = Path.Combine( dir, "app.log" );
         File.WriteAllText( path, "old\n" );
         var logger = new FileLogger( path, "{ln}|{msg}{data}" ) { IsBufferingEnabled = buffered, IsFileClosingEnabled = closing };
         logger.Open();
         logger.LogInfo( "one", null );
         logger.LogError( "two", new[] { 1, 2 } );
         // The existing "old" line shows that the logger appends; only with file closing enabled
         // do the lines reach the file before Close, and {data} renders the int array as "[1, 2]".
         Assert.Equal( closing ? "old\nInfo|one\nError|two[1, 2]\n" : "old\n", Read( path ) );
         logger.Close();
         Assert.Equal( "old\nInfo|one\nError|two[1, 2]\n", Read( path ) );
      }

      [Theory]
      [InlineData( true )]
      [InlineData( false )]
      public void FileLogger_TakesFolderAndNameFromTheEvent( bool buffered )
      {
         // {cat} picks the folder and {ln} the file name per event: a and d go to x/Info.log, b to
         // x/Error.log and c to y/Info.log, and after reopening e is appended after a and d.
         var logger = new FileLogger( dir + "/{cat}/{ln}.log", "{msg}" ) { IsBufferingEnabled = buffered };
         logger.Open();
         logger.Log( new Event( Level.Info, "a", null, "x", null ) );
         logger.Log( new Event( Level.Error, "b", null, "x", null ) );
         logger.Log( new Event( Level.Info, "c", null, "y", null ) );
         logger.Log( new Event( Level.Info, "d", null, "x", null ) );
         logger.Close();
         logger.Open();
         logger.Log( new Event( Level.Info, "e", null, "x", null ) );
         logger.Close();
         Assert.Equal( "a\nd\ne\n", Read( dir + "/x/Info.log" ) );
         Assert.Equal( "b\n", Read( dir + "/x/Error.log" ) );
         Assert.Equal( "c\n", Read( dir + "/y/Info.log" ) );

         // a message in the path makes it volatile: one file per event
         logger.FilePath = dir + "/m/{msg}.txt";
         logger.Open();
         logger.LogInfo( "p", null );
         logger.LogInfo( "q", null );
         logger.Close();
         // The test checks only the file of the last message.
         Assert.Equal( "q\n", Read( dir + "/m/q.txt" ) );
      }

      [Theory]
      [InlineData( false )]
      [InlineData( true )]
      public void FileLogger_ArchivesAFileGrownPastMaximumFileSize( bool closing )
      {
         string path = Path.Combine( dir, "app.log" );
         // Each write is 3000 characters plus a line break, 3001 bytes. A file is archived once a
         // write takes it past 5000 bytes. Write one gives 3 + 3001 = 3004 bytes, and write two
         // gives 6005, which is archived. Five writes therefore leave two archives of two events
         // each and one live event. The extension " .OLD" is trimmed and lower-cased to ".old".
         var logger = new FileLogger( path, "{msg}" )
         {
            IsBufferingEnabled = false, IsFileClosingEnabled = closing, IsArchivingEnabled = true,
            MaximumFileSize = 5000, ArchiveDirectoryPath = dir + "/arc", ArchiveFileExtension = " .OLD"
         };
         logger.Open();
         string big = new string( 'x', 3000 );
         for ( int i = 0; i < 5; i++ )
            logger.LogInfo( big, null );
         logger.Close();
         string[] archives = Directory.GetFiles( dir + "/arc" );
         Assert.Equal( 2, archives.Length );
         Assert.All( archives, a => Assert.Matches( @"app\.log\.\d{20}\.old$", a ) );
         // each file starts with the UTF-8 byte order mark
         Assert.All( archives, a => Assert.Equal( 3 + 2 * 3001, new FileInfo( a ).Length ) );
         Assert.Equal( 3 + 3001, new FileInfo( path ).Length );
      }

      [Fact]
      public void FileLogger_RefusesSettingsWhileOpenAndOpensNotWithoutArchiveFolder()
      {
         var logger = new FileLogger( Path.Combine( dir, "a.log" ) );
         logger.Open();
         // These settings are refused with ApplicationException while the logger is open, and the
         // file path stays unchanged after Close.
         Assert.Throws<ApplicationException>( () => logger.FilePath = Path.Combine( dir, "b.log" ) );
         Assert.Throws<ApplicationException>( () => logger.MaximumFileSize = 10000 );
         Assert.Throws<ApplicationException>( () => logger.IsBufferingEnabled = false );
         Assert.Throws<ApplicationException>( () => logger.BufferSize = 5 );
         logger.Close();
         Assert.Equal( Path.Combine( dir, "a.log" ), logger.FilePath );

         logger.IsArchivingEnabled = true;
         // Archiving with no archive folder set makes Open fail and leaves the logger closed.
         Assert.Throws<ApplicationException>( () => logger.Open() );
         Assert.False( logger.IsOpen );
      }

      [Fact]
      public void CompositeLogger_PassesEachEventToItsChildren()
      {
         var all = new RecordingLogger( "{msg}" );
         var errors = new RecordingLogger( "{msg}" ) { Level = Level.Error };
         var composite = new CompositeLogger( all, errors );
         // The children are opened here, because a closed logger drops its events; the errors
         // child, set to level Error, keeps only "e".
         all.Open();
         errors.Open();
         composite.Open();
         composite.LogInfo( "i", null );
         composite.LogError( "e", null );
         composite.Close();
         Assert.Equal( new object[] { "i", "e" }, all.Lines.ToArray() );
         Assert.Equal( new object[] { "e" }, errors.Lines.ToArray() );
      }

      [Fact]
      public void Logger_DropsEventsBelowItsLevelOrWhenDisabledOrClosed()
      {
         // Events are dropped while the logger is closed, when below Warning, and after IsEnabled
         // is set to false.
         var logger = new RecordingLogger( "{msg}" ) { Level = Level.Warning };
         logger.LogError( "closed", null );
         logger.Open();
         logger.LogInfo( "info", null );
         logger.LogWarning( "warning", null );
         logger.LogFatal( "fatal", null );
         logger.IsEnabled = false;
         logger.LogFatal( "disabled", null );
         Assert.Equal( new object[] { "warning", "fatal" }, logger.Lines.ToArray() );
      }

      [Fact]
      public void Logger_BuffersUntilFullTimedOrClosed()
      {
         var logger = new RecordingLogger( "{msg}" ) { IsBufferingEnabled = true, BufferSize = 2 };
         logger.Open();
         logger.LogInfo( "1", null );
         Assert.Empty( logger.Lines );
         logger.LogInfo( "2", null );
         logger.LogInfo( "3", null );
         // With a buffer of two, three events leave two written and the third held until Close.
         Assert.Equal( 2, logger.Lines.Count );
         logger.Close();
         Assert.Equal( new object[] { "1", "2", "3" }, logger.Lines.ToArray() );

         // The timed flush must write "4" without Close; the loop polls up to 100 times 20 ms,
         // about two seconds.
         logger.AutoFlushInterval = 50;
         logger.Open();
         logger.LogInfo( "4", null );
         for ( int i = 0; i < 100 && logger.Lines.Count < 4; i++ )
            Thread.Sleep( 20 );
         Assert.Equal( 4, logger.Lines.Count );
         logger.Close();
      }

      [Fact]
      public void Logger_HandsWriteFailuresToItsHandlerAndGoesOn()
      {
         var handler = new RecordingHandler();
         var logger = new RecordingLogger( "{msg}" ) { ExceptionHandler = handler };
         logger.Open();
         logger.LogError( "bad", null );
         logger.LogInfo( "good", null );
         // The handler gets one LoggerException carrying the logger, the failed event and the
         // original IOException, and the next event is still written.
         var e = (LoggerException) Assert.Single( handler.Exceptions );
         Assert.Same( logger, e.Logger );
         Assert.Equal( "bad", e.Event.Message );
         Assert.IsType<IOException>( e.InnerException );
         Assert.Equal( new object[] { "good" }, logger.Lines.ToArray() );
      }

      [Fact]
      public void PatternEventFormatter_PrintsEveryTokenWithItsModifiers()
      {
         var logger = new RecordingLogger( "{msg}" ) { IsContextEnabled = true };
         // Modifiers traced on "hello" at Warning: {ln:uc,1w} gives "W", {msg:3l} gives "hel...",
         // {message:7w} pads to "hello  ", {lid} gives 3 and {lp} gives 300. In the expected text
         // {wd} counts Sunday as 7, {wom} is (day - 1) / 7 + 1, so the 15th gives 3, and {z} is
         // the signed local offset as hh:mm.
         var f = new PatternEventFormatter( "{ln:uc,1w}|{msg:3l}|{message:7w}|{cat}|{code}|{lid}|{lp}|{ts}|{date}T{time}|"
            + "{year}{month}{day}{hour}{min}{sec}{ms}|{mn}|{msn}|{wd}|{wdn}|{wdsn}|{doy}|{wom}|{woy}|{z}|{prop:user}|{tn}|{un}|{sn:uc} {data}" );
         logger.EventFormatter = f;
         logger.Open();
         var e = new Event( Level.Warning, "hello", 42, "cat", "C1" );
         e.Properties[ "user" ] = "bob";
         // {tn} needs a thread name, and a thread's name can be set only once, so an existing name
         // is kept.
         Thread.CurrentThread.Name = Thread.CurrentThread.Name ?? "main";
         logger.Log( e );

         DateTime t = e.Timestamp;
         CultureInfo c = CultureInfo.InvariantCulture;
         TimeSpan z = TimeZoneInfo.Local.GetUtcOffset( t );
         string expected = "W|hel...|hello  |cat|C1|3|300|" + t.ToString( "yyyy-MM-dd HH:mm:ss.fff" ) + "|" + t.ToString( "yyyy-MM-dd'T'HH:mm:ss.fff" ) + "|"
            + t.ToString( "yyyyMMddHHmmssfff" ) + "|" + t.ToString( "MMMM|MMM", c ) + "|" + ( t.DayOfWeek == DayOfWeek.Sunday ? 7 : (int) t.DayOfWeek ) + "|"
            + t.ToString( "dddd|ddd", c ) + "|" + t.DayOfYear + "|" + ( ( t.Day - 1 ) / 7 + 1 ) + "|" + c.Calendar.GetWeekOfYear( t, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday ) + "|"
            + ( z < TimeSpan.Zero ? "-" : "+" ) + z.ToString( "hh\\:mm" ) + "|bob|" + Thread.CurrentThread.Name + "|" + Environment.UserName + "|" + Environment.MachineName.ToUpperInvariant() + " 42";
         Assert.Equal( expected, Assert.Single( logger.Lines ) );
         // Event IDs rise by one with each new Event.
         Assert.Equal( e.ID + 1, new Event( Level.Info, null, null ).ID );

         // Rejected in turn: an unknown token, an unknown modifier, {event}, an unclosed brace, a
         // modifier on {data}, and {prop} without a name.
         foreach ( string bad in new[] { "{nope}", "{msg:9x}", "{event}", "{msg", "{data:uc}", "{prop}" } )
            Assert.Throws<ArgumentException>( () => f.Pattern = bad );
         // A rejected pattern leaves the previous one in place.
         Assert.StartsWith( "{ln:uc,1w}", f.Pattern );
         Assert.StartsWith( "W|hel...", f.Format( e ) );

         // a suffix set twice, then a new pattern: the line ends with the suffix once
         f.Suffix = ";";
         f.Suffix = "!";
         f.Pattern = "{msg}";
         Assert.Equal( "hello!", f.Format( e ) );
         // a formatter without a data formatter takes a new encoding
         var bare = new BareFormatter();
         bare.Encoding = Encoding.Unicode;
         Assert.Same( Encoding.Unicode, bare.Encoding );
      }

      private class BareFormatter : EventFormatter
      {
         public override string Format( Event e ) { return e.Message; }
      }

      [Fact]
      public void SimpleEventFormatter_WritesTimestampMessageAndData()
      {
         var e = new Event( Level.Info, "hello", new[] { 1, 2 } );
         // The simple formatter writes the millisecond timestamp, the message, the data in flat
         // form, and ends with CRLF.
         Assert.Equal( e.Timestamp.ToString( "yyyy-MM-dd HH:mm:ss.fff" ) + " hello [1, 2]\r\n", new SimpleEventFormatter().Format( e ) );
      }

      [Fact]
      public void XMLDataFormatter_WritesTypedElements()
      {
         // With a maximum depth of 4, the innermost array is not expanded and is written as the
         // string "System.Object[]". All five XML special characters in the string are escaped.
         var f = new XMLDataFormatter( new XMLFormatOptions { IsIndentationEnabled = false } );
         f.AddTypeFormatter( new VersionFormatter() );
         f.MaximumDepth = 4;
         var map = new OrderedDictionary { { "k", true }, { "list", new object[] { 1, "a<b&'\"", new object[] { 2 } } }, { "v", new Version( 1, 2 ) } };
         Assert.Equal( "<data type=\"map\"><entry><key type=\"string\">k</key><value type=\"boolean\">true</value></entry>"
            + "<entry><key type=\"string\">list</key><value type=\"list\"><value type=\"integer\">1</value><value type=\"string\">a&lt;b&amp;&apos;&quot;</value>"
            + "<value type=\"string\">System.Object[]</value></value></entry>"
            + "<entry><key type=\"string\">v</key><value type=\"version\">v&lt;1.2&gt;</value></entry></data>", f.Format( map ) );
         Assert.Equal( "<data type=\"null\">null</data>", f.Format( null ) );
         // A TimeSpan is written as an ISO 8601 duration: 1 day, 2 h, 3 min, 4 s and 5 ms give
         // P1DT2H3M4.005S.
         Assert.Equal( "<data type=\"duration\">P1DT2H3M4.005S</data>", f.Format( new TimeSpan( 1, 2, 3, 4, 5 ) ) );

         var options = new XMLFormatOptions { ElementNameCase = Case.Upper, AttributeNameCase = Case.HeadsUpCamel, IndentationWidth = 2 };
         f.XMLFormatOptions = options;
         // Upper-case element names, "Type" for the attribute name, and two-space indentation with
         // CRLF; the output also begins with a line break.
         Assert.Equal( "\r\n  <DATA Type=\"list\">\r\n    <VALUE Type=\"integer\">1</VALUE>\r\n  </DATA>", f.Format( new[] { 1 } ) );
      }

      [Fact]
      public void XMLEventFormatter_WritesTheEventAsAnElement()
      {
         var e = new Event( Level.Error, "a<b", 7, "cat", null );
         var doc = new XmlDocument();
         doc.LoadXml( new XMLEventFormatter().Format( e ) );
         XmlElement root = doc.DocumentElement;
         Assert.Equal( "Error", root.GetAttribute( "level" ) );
         Assert.Equal( e.ID.ToString(), root.GetAttribute( "id" ) );
         Assert.Equal( "cat", root.GetAttribute( "category" ) );
         // The timestamps are compared to the millisecond through the first 23 characters of the
         // round-trip "o" format.
         Assert.Equal( e.Timestamp.ToString( "o" ).Substring( 0, 23 ), DateTime.Parse( root.GetAttribute( "timestamp" ) ).ToString( "o" ).Substring( 0, 23 ) );
         Assert.Equal( "a<b", root[ "message" ].InnerText );
         Assert.Equal( "7", root[ "data" ].InnerText );
      }

      [Fact]
      public void FlatAndTreeDataFormatters_LayOutNestedData()
      {
         var data = new OrderedDictionary { { "name", "x" }, { "items", new object[] { 1, new[] { 2, 3 } } } };
         // The flat form uses braces for maps and brackets for lists, with the Prefix in front;
         // the tree form writes "key: value" and indents list items by three spaces per level.
         // Both give an empty string for null.
         Assert.Equal( "> {name=x, items=[1, [2, 3]]}", new FlatDataFormatter { Prefix = "> " }.Format( data ) );
         Assert.Equal( "name: x\nitems: \n   - 1\n   - \n      - 2\n      - 3", new TreeDataFormatter().Format( data ) );
         Assert.Equal( "", new FlatDataFormatter().Format( null ) );
         Assert.Equal( "", new TreeDataFormatter().Format( null ) );
      }

      [Fact]
      public void FileLoggerHelper_WritesScarceAndVerboseByLogLevel()
      {
         string path = Path.Combine( dir, "ns.log" );
         var helper = new FileLoggerHelper( path, "Prod" );
         helper.Open();
         // At the starting log level, scarce entries are written and verbose ones dropped; VERBOSE
         // lets v2 through and NONE drops s2. The lines are read before Close, so every write
         // reaches the file at once. WARNING shows as [W] and SEVERE as [E].
         helper.LogScarce( "s1", FileLoggerHelper.LOGTYPE.WARNING );
         helper.LogVerbose( "v1", FileLoggerHelper.LOGTYPE.INCREDIBLE );
         helper.LogLevel = FileLoggerHelper.LOGLEVEL.VERBOSE;
         helper.LogVerbose( "v2", FileLoggerHelper.LOGTYPE.SEVERE );
         helper.LogLevel = FileLoggerHelper.LOGLEVEL.NONE;
         helper.LogScarce( "s2", FileLoggerHelper.LOGTYPE.SEVERE );
         string[] lines = File.ReadAllLines( path );
         helper.Close();
         Assert.Equal( 2, lines.Length );
         Assert.EndsWith( "  [W]  [Prod]  s1", lines[ 0 ] );
         Assert.EndsWith( "  [E]  [Prod]  v2", lines[ 1 ] );
      }

      [Fact]
      public void FileLoggerHelper_PerformMaintenanceMovesABigLogToNumberedArchives()
      {
         string path = Path.Combine( dir, "ns.log" );
         // The log is one byte over the limit, and archives ns.1 onward already exist, each
         // holding its own number.
         File.WriteAllText( path, new string( 'x', (int) FileLoggerHelper.MAXIMUM_FILE_SIZE + 1 ) );
         for ( int n = 1; n <= FileLoggerHelper.ARCHIVE_COUNT; n++ )
            File.WriteAllText( Path.Combine( dir, "ns." + n ), n.ToString() );
         var helper = new FileLoggerHelper( path, "Prod" );
         helper.PerformMaintenance();
         Assert.False( File.Exists( path ) );
         Assert.Equal( FileLoggerHelper.MAXIMUM_FILE_SIZE + 1, new FileInfo( Path.Combine( dir, "ns.1" ) ).Length );
         // Maintenance moves the big log to ns.1 and shifts the old archives 1 to 4 up to ns.2 to
         // ns.5.
         Assert.Equal( new[] { "1", "2", "3", "4" }, Enumerable.Range( 2, 4 ).Select( n => File.ReadAllText( Path.Combine( dir, "ns." + n ) ) ) );

         helper.PerformMaintenance();   // small or missing logs stay
         // The second call creates no files, so the folder still holds the five archives.
         Assert.Equal( 5, Directory.GetFiles( dir ).Length );
      }
   }
}
