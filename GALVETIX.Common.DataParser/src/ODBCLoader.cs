/*
 * Imports a table from an ODBC data source named by a DSN or file DSN, in the same two passes as
 * the database-file loader. LoadData fills a raw table through an OdbcConnection and fires
 * RecordCount. Parse then passes the DSN connection string to ParseViaADOX for column kinds,
 * defaults and scale. LoadSchemaPreview lists tables through an ADODB connection and an ADOX
 * catalog. Errors fire ImportError with the stage reached and are rethrown.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Collections;

namespace GALVETIX.Common.DataParser
{
  /// <summary>
  /// Summary for ODBCLoader.
  /// </summary>
  public class ODBCLoader: DataFileLoader
  {
    public ODBCLoader()
		{
		}

		private static string GetConnectionString(bool bFileDSN, string DSN)
		{
			// Only the DSN name goes in the string; everything else needed to connect must come
			// from the DSN itself.
			return String.Format(bFileDSN ? Constants.csODBCFileDSN : Constants.csODBCDSN, DSN);
		}

    /// <summary>
    /// Returns an ArrayList of table names anr view names
    /// </summary>
    /// <param name="bFileDSN">Type of DSN</param>
    /// <param name="DSN">The DSN includes all the connection parameters</param>    /// <returns>An ArrayList of all the tables in the database</returns>
    public ArrayList LoadSchemaPreview(bool bFileDSN, string DSN)
    {
      ERRORCODE error = ERRORCODE.NOERROR;
      ArrayList tableNames = new ArrayList();

      try
      {
        error = ERRORCODE.IMPORTDATA_OPEN;

        Type connectionType = System.Type.GetTypeFromProgID("ADODB.Connection");
        object connection = connectionType.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null);
        connectionType.InvokeMember("Open", System.Reflection.BindingFlags.InvokeMethod, null, connection, new object[]{GetConnectionString(bFileDSN, DSN), String.Empty, String.Empty, -1/*adConnectUnspecified*/});

        error = ERRORCODE.IMPORTDATA_READ_SCHEMA;

        Type catType = Type.GetTypeFromProgID("ADOX.Catalog");
        object cat = catType.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null);
        catType.InvokeMember("ActiveConnection", System.Reflection.BindingFlags.SetProperty, null, cat, new object[]{connection} );

        object tables = catType.InvokeMember("Tables", System.Reflection.BindingFlags.GetProperty, null, cat, null);
        Type tablesType = tables.GetType();

        // Walks the ADOX Tables collection by index and keeps entries whose Type is TABLE, leaving
        // out views and system tables.
        int tablesCount = (int)tablesType.InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, tables, null);
        for (int i = 0; i < tablesCount; ++i)
        {
          object table = tablesType.InvokeMember("Item", System.Reflection.BindingFlags.GetProperty, null, tables, new object[]{i});
          Type tableType = table.GetType();
          
          string sType = (string)tableType.InvokeMember("Type", System.Reflection.BindingFlags.GetProperty, null, table, null);
          if (sType == Constants.csSchemaFilterTables)
            tableNames.Add((string)tableType.InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, table, null));
        }

        connectionType.InvokeMember("Close", System.Reflection.BindingFlags.InvokeMethod, null, connection, null);
      }
      catch (System.Exception e)
      {
        // Errors from InvokeMember arrive wrapped, so the inner exception is the one reported;
        // an unwrapped error goes as it is.
        FireImportError(error, String.Empty, e.InnerException ?? e);
        throw new Exception(String.Empty, e.InnerException ?? e);
      }

      return tableNames;
    }

    /// <summary>
    /// Returns a DataTable of all data contained in the ODBC data source
    /// </summary>
    /// <param name="bFileDSN">Type of DSN</param>
    /// <param name="DSN">The DSN includes all the connection parameters</param>    /// <returns>A datatable with all the data of the database table</returns>
    public DataTable LoadData(bool bFileDSN, string DSN, string table)
    {
      ERRORCODE error = ERRORCODE.NOERROR;
      DataTable data = null;

      try
      {
        error = ERRORCODE.IMPORTDATA_OPEN;

				using (OdbcConnection conn = new OdbcConnection(GetConnectionString(bFileDSN, DSN)))
        {
          conn.Open();

          error = ERRORCODE.IMPORTDATA_READ;

          // The name goes inside double quotes with each double quote doubled, keeping it one
          // quoted identifier; a null table becomes an empty name.
          OdbcCommand cmd = new OdbcCommand(String.Format(Constants.csODBCSQLSelect, (table ?? String.Empty).Replace("\"", "\"\"")), conn);
          OdbcDataAdapter da = new OdbcDataAdapter(cmd);

          DataSet ds = new DataSet();
          da.Fill(ds);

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
    /// Imports the default data source data into the DataTable used by the control
    /// </summary>
    /// <param name="bFileDSN">Type of DSN</param>
    /// <param name="DSN">The DSN includes all the connection parameters</param>    /// <returns>True if successful, False is user aborted</returns>
    public bool ImportData(bool bFileDSN, string DSN, string table)
    {
      // The source is read twice: through ODBC for the rows, then through ADODB for the column
      // metadata.
      this._table = Parse(LoadData(bFileDSN, DSN, table), bFileDSN, DSN, table);
      // Returns false only after a cancel; failures throw.
      return ! this.Interrupted;
    }
    
    // The second table MUST use columns that are the same type and number as the first table.
    private DataTable Parse(DataTable data, bool bFileDSN, string DSN, string table)
    {
      return this.ParseViaADOX(data, GetConnectionString(bFileDSN, DSN), table);
    }
  }
}
