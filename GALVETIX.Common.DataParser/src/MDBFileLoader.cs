/*
 * Imports a table from a Jet database file in two passes. LoadData opens an OLE DB connection,
 * fills a raw DataTable with every row and fires RecordCount with the total. Parse then passes the
 * same connection details to ParseViaADOX, which opens the file again through ADODB and ADOX to
 * read defaults and scale and build the typed table. ImportData stores the result as Data and
 * reports whether the copy finished without a cancel. LoadSchemaPreview lists table names for a
 * caller to choose from. Failures fire ImportError with the stage reached and are rethrown wrapped
 * with an empty message.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;

namespace GALVETIX.Common.DataParser
{
  /// <summary>
  /// Summary for MDBFileLoader.
  /// </summary>
  public class MDBFileLoader: DataFileLoader
  {
    public MDBFileLoader()
    {
    }

    /// <summary>
    /// Adds the user credentials, database password and system database only when each is non-null,
    /// so an empty string still adds its part. The user password goes in only together with a user.
    /// </summary>
    private static string GetConnectionString(string filename, string dbpassword, string user, string password, string systemdb)
    {
      return String.Format(Constants.csMSAccessProvider, Quote(filename)) +
        (user != null ? String.Format(Constants.csMSAccessUserPassword, Quote(user), Quote(password)) : String.Empty) +
        (dbpassword != null ? String.Format(Constants.csMSAccessPassword, Quote(dbpassword)) : String.Empty) +
        (systemdb != null ? String.Format(Constants.csMSAccessSystemDB, Quote(systemdb)) : String.Empty);
    }

    /// <summary>
    /// Encloses a value in double quotes, doubling any double quote inside, so a ';' or '=' in it
    /// stays part of the value.
    /// </summary>
    private static string Quote(string value)
    {
      return "\"" + (value ?? String.Empty).Replace("\"", "\"\"") + "\"";
    }

    /// <summary>
    /// Returns an ArrayList of table names anr view names
    /// </summary>
    /// <param name="filename">Filename of the database</param>
    ///  <param name="dbpassword">Password of the database</param>
    ///  <param name="user">User of the database</param>
    ///  <param name="password">User password</param> 
    ///  <param name="systemdb">System Database for adminitration and non admin users</param>
    /// <returns>An ArrayList of all the tables in the database</returns>
    public ArrayList LoadSchemaPreview(string filename, string dbpassword, string user, string password, string systemdb)
    {
      ERRORCODE error = ERRORCODE.NOERROR;
      ArrayList tableNames = new ArrayList();

      try
      {
        error = ERRORCODE.IMPORTDATA_OPEN;

        // The using block disposes the connection even when a later step throws; the explicit
        // Close covers the normal path.
        using (OleDbConnection conn = new OleDbConnection(GetConnectionString(filename, dbpassword, user, password, systemdb)))
        {
          conn.Open();

          error = ERRORCODE.IMPORTDATA_READ_SCHEMA;

          // The fourth restriction filters on table type, so only plain tables come back, not
          // views or system tables.
          DataTable dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] {null, null, null, Constants.csSchemaFilterTables});

          foreach (DataRow row in dt.Rows)
            tableNames.Add(row[Constants.csSchemaColumnTableName]);
        
          conn.Close();
        }
      }
      catch (System.Exception e)
      {
        FireImportError(error, String.Empty, e);
        throw new Exception(String.Empty, e);
      }

      return tableNames;
    }

    /// <summary>
    /// Returns a DataTable of all data contained in the table
    /// </summary>
    /// <param name="filename">Filename of the database</param>
    ///  <param name="dbpassword">Password of the database</param>
    ///  <param name="user">User of the database</param>
    ///  <param name="password">User password</param> 
    ///  <param name="systemdb">System Database for adminitration and non admin users</param>
    /// <param name="table">Table to import</param>
    /// <returns>A datatable with all the data of the database table</returns>
    public DataTable LoadData(string filename, string dbpassword, string user, string password, string systemdb, string table)
    {
      ERRORCODE error = ERRORCODE.NOERROR;
      DataTable data = null;

      try
      {
        error = ERRORCODE.IMPORTDATA_OPEN;

				using (OleDbConnection conn = new OleDbConnection(GetConnectionString(filename, dbpassword, user, password, systemdb)))
        {
          conn.Open();

          error = ERRORCODE.IMPORTDATA_READ;

          // The name goes inside square brackets, with each ] doubled so the whole name stays one
          // bracketed identifier; a null table becomes an empty name.
          OleDbCommand cmd = new OleDbCommand(String.Format(Constants.csMSAccessSQLSelect, (table ?? String.Empty).Replace("]", "]]")), conn);
          OleDbDataAdapter da = new OleDbDataAdapter(cmd);

          DataSet ds = new DataSet();
          da.Fill(ds);

          // Fill names its first result table "Table", which is how the rows are found.
          data = ds.Tables[Constants.csDefaultTable];
          _maxRecords = data.Rows.Count;
          FireRecordCount(_maxRecords);

          conn.Close();
        }
      }
      catch (System.Exception e)
      {
				FireImportError(error, String.Empty, e);
        throw new Exception(String.Empty, e);
      }

      return data;
    }

    /// <summary>
    /// Imports the table data into the DataTable used by the control
    /// </summary>
    /// <param name="filename">Filename of the database</param>
    ///  <param name="dbpassword">Password of the database</param>
    ///  <param name="user">User of the database</param>
    ///  <param name="password">User password</param> 
    ///  <param name="systemdb">System Database for adminitration and non admin users</param> 
    /// <param name="table">Table name to import</param>
    /// <returns>True if successful, False is user aborted</returns>
    public bool ImportData(string filename, string dbpassword, string user, string password, string systemdb, string table)
    {
      // LoadData throws on failure, so Parse sees only a filled table. The file is opened twice,
      // once by OLE DB for rows and once by ADODB for column metadata.
      this._table = Parse(LoadData(filename, dbpassword, user, password, systemdb, table), filename, dbpassword, user, password, systemdb, table);
      // False only when a progress handler cancelled; errors throw instead.
      return ! this.Interrupted;
    }
    
    // The second table MUST use columns that are the same type and number as the first table.
    private DataTable Parse(DataTable data, string filename, string dbpassword, string user, string password, string systemdb, string table)
    {
      return this.ParseViaADOX(data, GetConnectionString(filename, dbpassword, user, password, systemdb), table);
    }
  }
}
