/*
 * Checks the mapper's text tables: error codes must give a short and a long text, statuses must
 * give display text, and every log message must have a template whose numbered placeholders run
 * from {0} with no gaps. The log-message test then climbs from the test binary's folder to the
 * folder holding the solution file. It scans the source files there for LOGMESSAGE references and
 * uses ArgumentsAfter to count the values passed after each one. That count must equal the
 * template's placeholder count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GALVETIX.Common.Mapper;
using Xunit;

namespace GALVETIX.Tests
{
   public class MapperTests
   {
      [Fact]
      public void FindError_GivesTheShortAndLongTextOfEveryCode()
      {
         string shortText = null, longText = null;
         Assert.True( Errors.FindError( ERRORCODE.LOAD_OPENFILE, ref shortText, ref longText ) );
         // The short text is a format template that takes the file name as {0}.
         Assert.Equal( "Could not open the file \"data.csv\".", String.Format( shortText, "data.csv" ) );
         Assert.StartsWith( "Check that the file exists", longText );

         foreach ( ERRORCODE code in Enum.GetValues( typeof( ERRORCODE ) ) )
         {
            shortText = longText = null;
            Assert.True( Errors.FindError( code, ref shortText, ref longText ) );
            Assert.False( String.IsNullOrEmpty( String.Format( shortText, "x" ) ), code.ToString() );
            Assert.NotEqual( string.Empty, longText );
         }

         shortText = longText = "kept";
         // A value that is not a defined code makes FindError return false and leave both ref
         // strings as they were.
         Assert.False( Errors.FindError( (ERRORCODE)4, ref shortText, ref longText ) );
         Assert.Equal( new[] { "kept", "kept" }, new[] { shortText, longText } );
      }

      [Fact]
      public void Statuses_GiveTheTextOfEveryStatus()
      {
         var statuses = new Statuses( STATUS.READY );
         Assert.Equal( "Ready", statuses.CurrentStatusText );
         statuses.CurrentStatus = STATUS.IMPORT_DATA;
         Assert.Equal( "Importing data", statuses.CurrentStatusText );

         foreach ( STATUS status in Enum.GetValues( typeof( STATUS ) ) )
         {
            Assert.False( String.IsNullOrEmpty( Statuses.GetStatusText( status ) ), status.ToString() );
         }
         // An unknown status gives an empty string rather than null or an exception.
         Assert.Equal( string.Empty, Statuses.GetStatusText( (STATUS)99 ) );
      }

      [Fact]
      public void MessageText_GivesEveryMemberATemplateWhosePlaceholdersFitEachUse()
      {
         LogMessages.LogMessageStruct moved = LogMessages.MessageText( LOGMESSAGE.COLUMN_MOVED );
         Assert.Equal( LogMessages.LogMessageSeverity.Info, moved.Severity );
         Assert.Equal( "Column \"a\" was moved to position 2.", String.Format( moved.Text, "a", 2 ) );
         Assert.Equal( LogMessages.LogMessageSeverity.Error, LogMessages.MessageText( LOGMESSAGE.PROCESS_ERROR ).Severity );

         var placeholders = new Dictionary<LOGMESSAGE, int>();
         foreach ( LOGMESSAGE code in Enum.GetValues( typeof( LOGMESSAGE ) ) )
         {
            LogMessages.LogMessageStruct entry = LogMessages.MessageText( code );
            Assert.True( entry != null && entry.Code == code, code.ToString() );
            // Collects the distinct placeholder indices in order, so "{1} {0} {1}" gives [0, 1].
            int[] used = Regex.Matches( entry.Text, @"\{(\d+)\}" ).Cast<Match>()
               .Select( m => int.Parse( m.Groups[1].Value ) ).Distinct().OrderBy( n => n ).ToArray();
            // Indices must be exactly 0..n-1, so a template using "{0}" and "{2}" fails here.
            Assert.True( used.SequenceEqual( Enumerable.Range( 0, used.Length ) ), code + ": " + entry.Text );
            // Formatting with n null values throws FormatException if the template has stray
            // braces or needs more values.
            String.Format( entry.Text, new object[used.Length] );
            placeholders[code] = used.Length;
         }

         // every use in 001-008 passes as many values as its template has placeholders
         string root = AppDomain.CurrentDomain.BaseDirectory;
         // Trimming the trailing separator makes GetDirectoryName return the parent instead of the
         // same folder.
         while ( !File.Exists( Path.Combine( root, "GALVETIX.Common.sln" ) ) )
            root = Path.GetDirectoryName( root.TrimEnd( Path.DirectorySeparatorChar ) );
         int uses = 0;
         foreach ( string file in Directory.GetFiles( root, "*.cs", SearchOption.AllDirectories ) )
         {
            // Skips files outside the listed projects' src folders and the two files that define
            // the messages, since those name members without passing values.
            if ( !Regex.IsMatch( file, @"[\\/](GALVETIX\.Common\.[\w.]+|SDK\.OpenGL)[\\/]src[\\/]" ) || file.EndsWith( "LogMessages.cs" ) || file.EndsWith( "LOGMESSAGE.cs" ) )
               continue;
            string text = File.ReadAllText( file );
            foreach ( Match use in Regex.Matches( text, @"LOGMESSAGE\.(\w+)" ) )
            {
               uses++;
               // Enum.Parse throws for a name that is not a member, which fails the test.
               var code = (LOGMESSAGE)Enum.Parse( typeof( LOGMESSAGE ), use.Groups[1].Value );
               Assert.True( placeholders[code] == ArgumentsAfter( text, use.Index + use.Length ),
                  file + ": " + code + " wants " + placeholders[code] + " values" );
            }
         }
         // Guards against a scan that found nothing, which would otherwise pass with no checks.
         Assert.True( uses > 150 );
      }

      // Counts the values after the code up to the end of the call; "new object[] { ... }" counts its items.
      private static int ArgumentsAfter( string text, int i )
      {
         // Depth tracks bracket nesting, and the loop stops once depth drops below zero at the
         // call's closing parenthesis.
         int depth = 0, count = 0;
         for ( ; depth >= 0 && i < text.Length ; i++ )
         {
            char c = text[i];
            // Skips string and char literals so that commas or brackets inside them are not
            // counted; a backslash also skips the escaped character.
            if ( c == '"' || c == '\'' )
               while ( text[++i] != c )
                  i += text[i] == '\\' ? 1 : 0;
            else if ( c == '(' || c == '{' || c == '[' )
               depth++;
            else if ( c == ')' || c == '}' || c == ']' )
               depth--;
            else if ( c == ',' && depth == 0 )
            {
               // If the rest of the call is one object-array argument, its items are counted
               // instead, so ", new object[] { a, b } )" adds 2 and an empty initializer adds 0.
               Match array = Regex.Match( text.Substring( i ), @"^,\s*new object\[\d*\]\s*(\{([^{}]*)\})?\s*\)" );
               if ( array.Success )
                  return count + ( array.Groups[2].Value.Trim().Length == 0 ? 0 : array.Groups[2].Value.Split( ',' ).Length );
               // Each top-level comma adds one value, so "X, a, b )" counts 2.
               count++;
            }
         }
         return count;
      }
   }
}
