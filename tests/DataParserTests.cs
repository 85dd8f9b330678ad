/*
 * Tests TextFileLoader with no UI. Text is written to uniquely named files in a per-instance temp
 * folder and loaded with the en-US locale and the given separators. Results are checked cell by
 * cell, along with the column type, precision and date flag that the loader stores in each
 * column's ExtendedProperties. Also covers the preview, errors raised both as ImportError events
 * and as wrapped exceptions, cancelling through LoadProgress, watching a file for appended lines,
 * and the column-name helpers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using GALVETIX.Common.DataParser;
using Xunit;

namespace GALVETIX.Tests
{
   public class DataParserTests : IDisposable
   {
      private readonly string dir = Path.Combine( Path.GetTempPath(), "dataparser-" + Guid.NewGuid().ToString( "N" ) );

      public DataParserTests()
      {
         Directory.CreateDirectory( dir );
      }

      public void Dispose()
      {
         Directory.Delete( dir, true );
      }

      private string Write( string text )
      {
         string path = Path.Combine( dir, Guid.NewGuid().ToString( "N" ) + ".txt" );
         File.WriteAllText( path, text );
         return path;
      }

      /// <summary>
      /// en-US is fixed so "1.5" reads the same whatever the machine's locale. Null separators are
      /// used by the fixed-width test, which sets SeparatorPositions instead.
      /// </summary>
      private static TextFileLoader Loader( string separators )
      {
         var loader = new TextFileLoader();
         loader.UserLocale = "en-US";
         loader.SeparatorSymbols = separators;
         return loader;
      }

      private static object Prop( DataColumn column, string name )
      {
         return column.ExtendedProperties[ name ];
      }

      [Fact]
      public void CsvImport_ReadsHeaderQuotesUnequalRowsAndColumnTypes()
      {
         var loader = Loader( "," );
         // Skips the title line, then takes the next line as the header.
         loader.SkipLines = 1;
         loader.UseHeader = true;
         Assert.True( loader.ImportData( Write(
            "title line\n" +
            "Name,Value,When,,Name\n" +
            "\"a, \"\"b\"\"\" ,1.5,2020-01-15\n" +
            "c,2.125,2020-02-01,x,y,z\n" ) ) );

         DataTable data = loader.Data;
         // The empty header and the second "Name" get numbered names, and the sixth cell of the
         // last row adds one more column: Column 1 to 3.
         Assert.Equal( new[] { "Name", "Value", "When", "Column 1", "Column 2", "Column 3" },
            new[] { data.Columns[ 0 ].ColumnName, data.Columns[ 1 ].ColumnName, data.Columns[ 2 ].ColumnName,
               data.Columns[ 3 ].ColumnName, data.Columns[ 4 ].ColumnName, data.Columns[ 5 ].ColumnName } );
         Assert.Equal( 2, data.Rows.Count );
         // Doubled quotes become one quote, and the space after the closing quote is dropped.
         Assert.Equal( "a, \"b\"", data.Rows[ 0 ][ 0 ] );
         // The first data row has only three cells, so the rest are DBNull.
         Assert.Equal( DBNull.Value, data.Rows[ 0 ][ 3 ] );
         Assert.Equal( "z", data.Rows[ 1 ][ 5 ] );

         DataColumn value = data.Columns[ 1 ], when = data.Columns[ 2 ], name = data.Columns[ 0 ];
         Assert.Equal( GlobalConstants.ciColumnTypeNumber, Prop( value, GlobalConstants.cszColumnType ) );
         // Precision 3 is the most decimals in the column, from 2.125.
         Assert.Equal( 3, Prop( value, Constants.cszColumnPrecision ) );
         Assert.Equal( 2.125f, Convert.ToSingle( data.Rows[ 1 ][ 1 ] ) );
         Assert.Equal( GlobalConstants.ciColumnTypeDateTime, Prop( when, GlobalConstants.cszColumnType ) );
         Assert.Equal( true, Prop( when, Constants.cszColumnHasDate ) );
         Assert.Equal( new DateTime( 2020, 2, 1 ), Convert.ToDateTime( data.Rows[ 1 ][ 2 ] ) );
         Assert.Equal( GlobalConstants.ciColumnTypeLiteral, Prop( name, GlobalConstants.cszColumnType ) );

         // a blank cell above the first date does not turn the date column into text
         loader = Loader( "," );
         Assert.True( loader.ImportData( Write( "1,\n2,2020-03-04\n" ) ) );
         Assert.Equal( GlobalConstants.ciColumnTypeDateTime, Prop( loader.Data.Columns[ 1 ], GlobalConstants.cszColumnType ) );
      }

      [Fact]
      public void DelimitedImport_MergesConsecutiveSeparatorsOnlyWhenAsked()
      {
         string path = Write( "a  b\t\tc\n" );
         var loader = Loader( " \t" );
         loader.ImportData( path );
         // Without merging, each pair of adjacent separators makes an empty cell: five cells.
         Assert.Equal( new object[] { "a", DBNull.Value, "b", DBNull.Value, "c" }, loader.Data.Rows[ 0 ].ItemArray );

         loader.MergeConsecutive = true;
         loader.ImportData( path );
         Assert.Equal( new object[] { "a", "b", "c" }, loader.Data.Rows[ 0 ].ItemArray );
      }

      [Fact]
      public void Import_ReadsNumbersInTheUserLocaleOrWithSetSeparators()
      {
         string path = Write( "1.234,5;7\n" );
         var german = Loader( ";" );
         german.UserLocale = "de-DE";
         german.ImportData( path );
         // Under de-DE "1.234,5" is 1234.5 with one decimal; the custom loader below gets the same
         // value from its own separators under en-US.
         Assert.Equal( 1234.5f, Convert.ToSingle( german.Data.Rows[ 0 ][ 0 ] ) );
         Assert.Equal( 1, Prop( german.Data.Columns[ 0 ], Constants.cszColumnPrecision ) );

         var custom = Loader( ";" );
         custom.NumberDecimalSeparator = ",";
         custom.NumberGroupSeparator = ".";
         custom.ImportData( path );
         Assert.Equal( 1234.5f, Convert.ToSingle( custom.Data.Rows[ 0 ][ 0 ] ) );
      }

      [Fact]
      public void Import_FiresRecordCountAndProgress_AndACancelStopsTheLoad()
      {
         string path = Write( "1\n2\n3\n4\n5\n" );
         var loader = Loader( "," );
         int count = -1, progress = 0;
         loader.RecordCount += n => count = n;
         loader.LoadProgress += ( s, e ) => ++progress;
         Assert.True( loader.ImportData( path ) );
         Assert.Equal( 5, loader.Data.Rows.Count );
         // One progress event per record.
         Assert.Equal( progress, count );

         // Runs after the counting handler: the first event leaves progress at 1, the second
         // reaches 2 and cancels, so only the first row stays.
         loader.LoadProgress += ( s, e ) => e.Cancel = progress >= 2;
         progress = 0;
         Assert.False( loader.ImportData( path ) );
         Assert.Equal( 1, loader.Data.Rows.Count );
      }

      [Fact]
      public void FixedWidthImport_SplitsAtThePositionsAndMapsTheRanges()
      {
         var loader = Loader( null );
         // Positions 3 and 7 split "abc de  fg" into "abc", "de " and "fg". The shorter lines
         // leave the cells they do not reach as DBNull.
         loader.SeparatorPositions = new ArrayList { 3, 7 };
         loader.ImportData( Write( "abc de  fg\n12\nxyz 1\n" ) );

         Assert.Equal( new object[] { "abc", "de ", "fg" }, loader.Data.Rows[ 0 ].ItemArray );
         Assert.Equal( new object[] { "12", DBNull.Value, DBNull.Value }, loader.Data.Rows[ 1 ].ItemArray );
         Assert.Equal( new object[] { "xyz", "1", DBNull.Value }, loader.Data.Rows[ 2 ].ItemArray );

         ArrayList map = loader.ParseMap;
         var range = (SerializableCharacterRange)( (ArrayList)map[ 0 ] )[ 1 ];
         Assert.Equal( new[] { 4, 2 }, new[] { range.First, range.Length } );
         // Row 1, "12", never reaches the third column, so it has no range.
         Assert.Null( ( (ArrayList)map[ 1 ] )[ 2 ] );
      }

      [Fact]
      public void LoadFilePreview_ShowsTabsAsSpacesAndFlagsBinaryFiles()
      {
         var loader = new TextFileLoader();
         // The tab in "a\tb" is shown as one space.
         Assert.Equal( new[] { "a b", "c" }, loader.LoadFilePreview( Write( "a\tb\nc\n" ) ).ToArray() );
         Assert.False( loader.IsBinary );

         loader.LoadFilePreview( Write( "a\u0001b\n" ) );
         Assert.True( loader.IsBinary );
      }

      [Fact]
      public void LoadFilePreview_ReportsAMissingFile()
      {
         var loader = new TextFileLoader();
         ERRORCODE code = ERRORCODE.NOERROR;
         string detail = null;
         loader.ImportError += ( c, d, e ) => { code = c; detail = d; };
         Exception ex = Assert.Throws<Exception>( () => loader.LoadFilePreview( Path.Combine( dir, "missing.txt" ) ) );
         Assert.IsType<FileNotFoundException>( ex.InnerException );
         Assert.Equal( ERRORCODE.LOAD_OPENFILE, code );
         // The detail is the bare file name, not the full path.
         Assert.Equal( "missing.txt", detail );
      }

      /// <summary>
      /// Reads work until the first Seek; after it every Read throws. The test expects a parse
      /// error at row 0, column 0, so the failure reaches the loader only once it has sought.
      /// </summary>
      private class FailingAfterCountStream : MemoryStream
      {
         private bool counted;

         public FailingAfterCountStream( byte[] data ) : base( data ) { }

         public override long Seek( long offset, SeekOrigin origin )
         {
            counted = true;
            return base.Seek( offset, origin );
         }

         public override int Read( byte[] buffer, int offset, int count )
         {
            if ( counted )
               throw new IOException( "read failed" );
            return base.Read( buffer, offset, count );
         }
      }

      [Fact]
      public void ImportData_ReportsAParseFailureWithItsPosition()
      {
         var loader = Loader( "," );
         ERRORCODE code = ERRORCODE.NOERROR;
         string detail = null;
         loader.ImportError += ( c, d, e ) => { code = c; detail = d; };
         Exception ex = Assert.Throws<Exception>( () => loader.ImportData( new FailingAfterCountStream( Encoding.ASCII.GetBytes( "1,2\n" ) ) ) );
         Assert.IsType<IOException>( ex.InnerException );
         Assert.Equal( ERRORCODE.IMPORTSTREAM_PARSE, code );
         Assert.Equal( "The data could not be parsed at row 0, column 0.", detail );
      }

      [Fact]
      public void Monitor_ReadsTheLinesAppendedToTheFile()
      {
         string path = Write( "1,2\n" );
         var loader = Loader( "," );
         loader.ImportData( path );
         loader.StartMonitor();
         try
         {
            File.AppendAllText( path, "3,4\n5,6\n" );
            // DataEvent is signalled once the appended lines are seen; up to 10 s is allowed.
            Assert.True( loader.DataEvent.WaitOne( 10000 ) );
            loader.ReadAndParseData();
         }
         finally
         {
            // In finally, so a timeout does not leave the monitor running.
            loader.StopMonitor();
         }
         // Data holds only the two appended rows, "3,4" and "5,6", so row 1 starts with 5.
         Assert.Equal( 2, loader.Data.Rows.Count );
         Assert.Equal( 5f, Convert.ToSingle( loader.Data.Rows[ 1 ][ 0 ] ) );
      }

      [Fact]
      public void ColumnNames_AreNumberedFromTheResourceFormat()
      {
         Assert.Equal( "Column 7", DataFileLoader.FormatColumnName( 7 ) );
         var columns = new DataTable().Columns;
         columns.Add( "Column 3" );
         columns.Add( "Column 4" );
         // The search starts above 2: Column 3 and Column 4 are taken, so 5 is returned.
         Assert.Equal( 5, DataFileLoader.GetAvailableColumnNo( 2, columns ) );
         Assert.False( new TextFileLoader().IsDatabaseEnabled() );
      }
   }
}
