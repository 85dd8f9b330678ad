using System;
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
         Assert.Equal( string.Empty, Statuses.GetStatusText( (STATUS)99 ) );
      }

      [Fact]
      public void MessageText_GivesEveryMemberASeverityAndATemplateWithConsecutivePlaceholders()
      {
         LogMessages.LogMessageStruct moved = LogMessages.MessageText( LOGMESSAGE.COLUMN_MOVED );
         Assert.Equal( LogMessages.LogMessageSeverity.Info, moved.Severity );
         Assert.Equal( "Column \"a\" was moved to position 2.", String.Format( moved.Text, "a", 2 ) );
         Assert.Equal( LogMessages.LogMessageSeverity.Error, LogMessages.MessageText( LOGMESSAGE.PROCESS_ERROR ).Severity );

         foreach ( LOGMESSAGE code in Enum.GetValues( typeof( LOGMESSAGE ) ) )
         {
            LogMessages.LogMessageStruct entry = LogMessages.MessageText( code );
            Assert.True( entry != null && entry.Code == code, code.ToString() );
            int[] used = Regex.Matches( entry.Text, @"\{(\d+)\}" ).Cast<Match>()
               .Select( m => int.Parse( m.Groups[1].Value ) ).Distinct().OrderBy( n => n ).ToArray();
            Assert.True( used.SequenceEqual( Enumerable.Range( 0, used.Length ) ), code + ": " + entry.Text );
            String.Format( entry.Text, new object[used.Length] );
         }
      }
   }
}
