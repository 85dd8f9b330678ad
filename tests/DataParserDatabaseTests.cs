/*
 * Runs the ODBC and SQL Server loaders against real drivers. The ODBC test writes its own unixODBC
 * configuration into a fresh temp folder, points a DSN at a SQLite database there, fills a two-row
 * table, then checks LoadData and the failures of ImportData and LoadSchemaPreview. The SQL Server
 * test pings a loopback port where no server is expected. Each failure is checked as an
 * ImportError event with its code and as a thrown Exception that carries the cause.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.IO;
using GALVETIX.Common.DataParser;
using Xunit;

namespace GALVETIX.Tests
{
   // The ODBC test runs through unixODBC and Debian's SQLite ODBC driver (packages unixodbc and
   // libsqliteodbc) with a DSN in an odbc.ini written here. No OleDbConnection is ever made here:
   // its finalizer kills the process under Mono.
   public class DataParserDatabaseTests : IDisposable
   {
      // the bare name, as libsqliteodbc's own odbcinst entry gives it: unixODBC finds it in the
      // machine's multiarch odbc folder (x86_64-linux-gnu, aarch64-linux-gnu, ...)
      private const string Driver = "libsqlite3odbc.so";
      /// <summary>
      /// Holds the two ini files and the database, and is deleted in Dispose.
      /// </summary>
      private readonly string dir = Path.Combine( Path.GetTempPath(), "dataparser-db-" + Guid.NewGuid().ToString( "N" ) );

      public DataParserDatabaseTests()
      {
         Directory.CreateDirectory( dir );
      }

      public void Dispose()
      {
         // Setting null removes the variables, so later tests do not pick up this DSN.
         Environment.SetEnvironmentVariable( "ODBCSYSINI", null );
         Environment.SetEnvironmentVariable( "ODBCINI", null );
         Directory.Delete( dir, true );
      }

      private string CreateDsn()
      {
         // "SQLite3 test" is the driver name that the DSN in odbc.ini refers to.
         File.WriteAllText( Path.Combine( dir, "odbcinst.ini" ), "[SQLite3 test]\nDriver=" + Driver + "\n" );
         File.WriteAllText( Path.Combine( dir, "odbc.ini" ),
            "[parsertest]\nDriver=SQLite3 test\nDatabase=" + Path.Combine( dir, "data.db" ) + "\n" );
         // ODBCSYSINI names the folder of odbcinst.ini and ODBCINI the DSN file; both are set
         // before the first connection opens.
         Environment.SetEnvironmentVariable( "ODBCSYSINI", dir );
         Environment.SetEnvironmentVariable( "ODBCINI", Path.Combine( dir, "odbc.ini" ) );

         using ( var conn = new OdbcConnection( "DSN=parsertest" ) )
         {
            conn.Open();
            new OdbcCommand( "CREATE TABLE points (name TEXT, value REAL)", conn ).ExecuteNonQuery();
            foreach ( var row in new[] { new object[] { "a", 1.5 }, new object[] { "b", 2.25 } } )
            {
               // ODBC parameters are positional, so the "?" marks take the values in the order
               // they are added.
               var insert = new OdbcCommand( "INSERT INTO points VALUES (?, ?)", conn );
               insert.Parameters.AddWithValue( "name", row[ 0 ] );
               insert.Parameters.AddWithValue( "value", row[ 1 ] );
               insert.ExecuteNonQuery();
            }
         }
         return "parsertest";
      }

      [Fact]
      public void OdbcLoader_LoadsTheRows_AndImportStopsWhereAdoxIsMissing()
      {
         string dsn = CreateDsn();
         var loader = new ODBCLoader();
         int count = -1;
         ERRORCODE code = ERRORCODE.NOERROR;
         Exception reported = null;
         loader.RecordCount += n => count = n;
         loader.ImportError += ( c, d, e ) => { code = c; reported = e; };

         // Both rows come back, the REAL column as a double.
         DataTable rows = loader.LoadData( false, dsn, "points" );
         Assert.Equal( 2, count );
         Assert.Equal( new object[] { "b", 2.25 }, rows.Rows[ 1 ].ItemArray );

         count = -1;
         // ImportData still reports the count of 2 before it fails with IMPORTDATA_OPEN.
         Exception ex = Assert.Throws<Exception>( () => loader.ImportData( false, dsn, "points" ) );
         Assert.Equal( 2, count );
         Assert.Equal( ERRORCODE.IMPORTDATA_OPEN, code );
         // the cause of an error that no COM call wrapped is kept
         Assert.NotNull( ex.InnerException );
         Assert.Same( ex.InnerException, reported );
         Assert.NotNull( Assert.Throws<Exception>( () => loader.LoadSchemaPreview( false, dsn ) ).InnerException );
      }

      [Fact]
      public void SQLServerLoader_PingReportsAServerThatDoesNotAnswer()
      {
         var loader = new SQLServerLoader();
         ERRORCODE code = ERRORCODE.NOERROR;
         loader.ImportError += ( c, d, e ) => code = c;
         Exception ex = Assert.Throws<Exception>( () => loader.PingServer( "127.0.0.1,1", "user", "password" ) );
         Assert.IsType<SqlException>( ex.InnerException );
         Assert.Equal( ERRORCODE.IMPORTDATA_OPEN, code );
         Assert.NotNull( Assert.Throws<Exception>( () => loader.LoadDatabases( "127.0.0.1,1", "user", "password" ) ).InnerException );
      }
   }
}
