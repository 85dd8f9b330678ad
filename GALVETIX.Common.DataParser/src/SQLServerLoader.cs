/*
 * Reads SQL Server data for the import pipeline. SQL-DMO COM objects, created late-bound through
 * reflection by ProgID, list servers, databases and tables and supply column schema, while ADO.NET
 * SqlClient opens connections and fetches rows. ImportData runs LoadData to pull a whole table
 * into a DataTable. Parse then types each column and adds defaults and scale from the server, and
 * CopyRows copies the rows one by one, firing progress and stopping on Interrupted.
 * ImportDataNoDDL skips the schema pass. Each step records the stage it reached, so a failure goes
 * to FireImportError with that code before an exception is rethrown.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace GALVETIX.Common.DataParser 
{
	public class SQLServerLoader: DataFileLoader
	{
		public SQLServerLoader() {}

		/// <summary>
		/// Builds a SqlClient connection string. When user and password are both null, it uses
		/// Windows integrated security; otherwise a null part becomes empty, so user sa with a null
		/// password sends UserID sa and an empty password. A null database leaves InitialCatalog
		/// unset, so the login's default database is used.
		/// </summary>
		private static string GetConnectionString(string server, string user, string password, string database)
		{
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
			builder.DataSource = server ?? string.Empty;
			if (user == null && password == null)
				builder.IntegratedSecurity = true;
			else
			{
				builder.UserID = user ?? string.Empty;
				builder.Password = password ?? string.Empty;
			}
			if (database != null)
				builder.InitialCatalog = database;
			return builder.ConnectionString;
		}

		#region Databaset Loader Members

		/// <summary>
		/// Reports whether the SQL-DMO Application object can be created. An unknown ProgID makes
		/// GetTypeFromProgID return null, and that failure, like any COM creation error, is caught
		/// and yields false.
		/// </summary>
		public bool IsBrowsingEnabled()
		{
			try
			{
				Type oType = Type.GetTypeFromProgID("SQLDMO.Application");
				oType.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null);
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Lists the server names visible to SQL-DMO. Its collections are 1-based, so the loop runs
		/// from 1 to Count inclusive. Nothing is caught here, so creation or listing failures reach
		/// the caller.
		/// </summary>
		public ArrayList LoadServers()
		{
			ArrayList servers = new ArrayList();

			Type oType = Type.GetTypeFromProgID("SQLDMO.Application");
			object oBrowser = oType.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null);
			object oList = oType.InvokeMember("ListAvailableSQLServers", System.Reflection.BindingFlags.InvokeMethod, null, oBrowser, null);
			Type listType = oList.GetType();

			int iCount  = (int)listType.InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, oList, null);
			for(int i=1; i<=iCount; i++)
				servers.Add((string)listType.InvokeMember("Item", System.Reflection.BindingFlags.InvokeMethod, null, oList, new object[] {i}));

			return servers;
		}

		/// <summary>
		/// Connects through SQL-DMO and returns the names of the databases whose SystemObject is
		/// false.
		/// </summary>
		public ArrayList LoadDatabases(string server, string user, string password)
		{
			// laststep tracks the stage reached: a failure while connecting is reported as
			// IMPORTDATA_OPEN, and one while enumerating as IMPORTDATA_READ_SCHEMA.
			ERRORCODE laststep = ERRORCODE.NOERROR;
			ArrayList databases = new ArrayList();
			try
			{
				laststep = ERRORCODE.IMPORTDATA_OPEN;

				Type serverType = Type.GetTypeFromProgID("SQLDMO.SQLServer");
				object dmoServer = serverType.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null);
				// LoginSecure is true only when both credentials are null, which matches the
				// integrated-security rule in GetConnectionString.
				serverType.InvokeMember("LoginSecure", System.Reflection.BindingFlags.SetProperty, null, dmoServer, new object[] {user == null && password == null});
				serverType.InvokeMember("Connect", System.Reflection.BindingFlags.InvokeMethod, null, dmoServer, new object[] {server, user, password});

				laststep = ERRORCODE.IMPORTDATA_READ_SCHEMA;

				object dbs = serverType.InvokeMember("Databases", System.Reflection.BindingFlags.GetProperty, null, dmoServer, null);
				Type dbsType = dbs.GetType();
				int iCount  = (int)dbsType.InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, dbs, null);
				for(int i=1; i<=iCount; i++)
				{
					object db = dbsType.InvokeMember("Item", System.Reflection.BindingFlags.InvokeMethod, null, dbs, new object[] {i});
					Type dbType = db.GetType();
					if(!(bool)dbType.InvokeMember("SystemObject", System.Reflection.BindingFlags.GetProperty, null, db, null))
						databases.Add((string)dbType.InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, db, null));
				}
				serverType.InvokeMember("DisConnect", System.Reflection.BindingFlags.InvokeMethod, null, dmoServer, null);
			}
			catch (Exception e)
			{
				// InvokeMember wraps errors thrown inside the COM call in a
				// TargetInvocationException, so the inner exception carries the real cause and is
				// what gets reported and rethrown; an unwrapped error goes as it is.
				FireImportError(laststep, string.Empty, e.InnerException ?? e);
				throw new Exception(string.Empty, e.InnerException ?? e);
			}
			return databases;
		}

		/// <summary>
		/// Opens and closes a SqlClient connection with no initial catalog; a failure is reported
		/// as IMPORTDATA_OPEN and rethrown.
		/// </summary>
		public void PingServer(string server, string user, string password)
		{
			PingObject(ERRORCODE.IMPORTDATA_OPEN, server, user, password, null);
		}

		/// <summary>
		/// Checks the server first, so an unreachable server or a bad login surfaces as
		/// IMPORTDATA_OPEN. Only then does it open with the database as catalog, where a failure is
		/// reported as IMPORTDATA_READ_SCHEMA.
		/// </summary>
		public void PingDatabase(string server, string user, string password, string database)
		{
			PingServer(server, user, password);
			PingObject(ERRORCODE.IMPORTDATA_READ_SCHEMA, server, user, password, database);
		}

		/// <summary>
		/// Uses the same connection pattern as LoadDatabases, but addresses one database by name
		/// and returns the names of its tables whose SystemObject is false.
		/// </summary>
		public ArrayList LoadTables(string server, string user, string password, string database)
		{
			ERRORCODE laststep = ERRORCODE.NOERROR;
			ArrayList tables = new ArrayList();
			try
			{
				laststep = ERRORCODE.IMPORTDATA_OPEN;

				Type serverType = Type.GetTypeFromProgID("SQLDMO.SQLServer");
				object dmoServer = serverType.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null);
				serverType.InvokeMember("LoginSecure", System.Reflection.BindingFlags.SetProperty, null, dmoServer, new object[] {user == null && password == null});
				serverType.InvokeMember("Connect", System.Reflection.BindingFlags.InvokeMethod, null, dmoServer, new object[] {server, user, password});

				laststep = ERRORCODE.IMPORTDATA_READ_SCHEMA;

				object dbs = serverType.InvokeMember("Databases", System.Reflection.BindingFlags.GetProperty, null, dmoServer, null);
				Type dbsType = dbs.GetType();

				object db = dbsType.InvokeMember("Item", System.Reflection.BindingFlags.InvokeMethod, null, dbs, new object[] {database, null});
				Type dbType = db.GetType();

				object tbls = dbType.InvokeMember("Tables", System.Reflection.BindingFlags.GetProperty, null, db, null);
				Type tblsType = tbls.GetType();
				
				int iCount  = (int)tblsType.InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, tbls, null);
				for(int i=1; i<=iCount; i++)
				{
					object table = tblsType.InvokeMember("Item", System.Reflection.BindingFlags.InvokeMethod, null, tbls, new object[] {i});
					Type tableType = table.GetType();
					if(!(bool)tableType.InvokeMember("SystemObject", System.Reflection.BindingFlags.GetProperty, null, table, null))
						tables.Add((string)tableType.InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, table, null));
				}
				serverType.InvokeMember("DisConnect", System.Reflection.BindingFlags.InvokeMethod, null, dmoServer, null);
			}
			catch (Exception e)
			{
				FireImportError(laststep, string.Empty, e.InnerException ?? e);
				throw new Exception(string.Empty, e.InnerException ?? e);
			}
			return tables;
		}

		/// <summary>
		/// Fetches every row of one table through SqlClient into a DataTable, and publishes the row
		/// count through FireRecordCount before returning.
		/// </summary>
		public DataTable LoadData(string server, string user, string password, string database, string table)
		{
			ERRORCODE laststep = ERRORCODE.NOERROR;
			DataTable data = null;
			try
			{
				laststep = ERRORCODE.IMPORTDATA_OPEN;

				using(SqlConnection con = new SqlConnection(GetConnectionString(server, user, password, database)))
				{
					con.Open();

					laststep = ERRORCODE.IMPORTDATA_READ;
					// The table name is wrapped in brackets with each ] doubled, so a]b becomes
					// [a]]b] and stays one quoted identifier; a null name gives empty brackets.
					SqlCommand cmd = new SqlCommand (string.Format(Constants.csSQLServerSQLSelect, (table ?? string.Empty).Replace("]", "]]")), con);
					SqlDataAdapter sda = new SqlDataAdapter(cmd);
					DataSet ds = new DataSet ();
					sda.Fill (ds);
					// SqlDataAdapter.Fill names the first result table Table, which is how the
					// loaded rows are found in the DataSet.
					data = ds.Tables[Constants.csDefaultTable];
					// _maxRecords is set to the row total; CopyRows later walks _currentRecord
					// from 0 up to this same count.
					_maxRecords = data.Rows.Count;
					FireRecordCount(_maxRecords);

					con.Close();
				}
			}
			catch (Exception e)
			{
				// Unlike the SQL-DMO paths, SqlClient errors are not wrapped, so the exception
				// itself is reported and becomes the inner exception.
				FireImportError(laststep, string.Empty, e);
				throw new Exception (string.Empty, e);
			}
			
			return data;
		}
		
		/// <summary>
		/// Loads, types and copies the table into _table using the server schema. It returns false
		/// when Interrupted stopped the copy, in which case _table holds only the rows copied so
		/// far.
		/// </summary>
		public bool ImportData(string server, string user, string password, string database, string table)
		{
			_table = Parse(LoadData(server, user, password, database, table), server, user, password, database, table);
			return !Interrupted;
		}

		/// <summary>
		/// Same as ImportData, but columns are typed from the loaded data alone, with no SQL-DMO
		/// connection, so no defaults or schema scale are set.
		/// </summary>
		public bool ImportDataNoDDL(string server, string user, string password, string database, string table)
		{
			_table = ParseNoDDL(LoadData(server, user, password, database, table), server, user, password, database, table);
			return !Interrupted;
		}

		/// <summary>
		/// Builds an empty typed copy of the loaded table's columns, enriches it from the SQL-DMO
		/// schema of the same table, and then fills it with CopyRows.
		/// </summary>
		private DataTable Parse(DataTable data, string server, string user, string password, string database, string table)
		{
			DataTable parsed = new DataTable();

			ERRORCODE laststep = ERRORCODE.NOERROR;
			try
			{
				laststep = ERRORCODE.IMPORTDATA_OPEN;

				Type serverType = Type.GetTypeFromProgID("SQLDMO.SQLServer");
				object dmoServer = serverType.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null);
				serverType.InvokeMember("LoginSecure", System.Reflection.BindingFlags.SetProperty, null, dmoServer, new object[] {user == null && password == null});
				serverType.InvokeMember("Connect", System.Reflection.BindingFlags.InvokeMethod, null, dmoServer, new object[] {server, user, password});

				laststep = ERRORCODE.IMPORTDATA_READ;

				object dbs = serverType.InvokeMember("Databases", System.Reflection.BindingFlags.GetProperty, null, dmoServer, null);
				Type dbsType = dbs.GetType();

				object db = dbsType.InvokeMember("Item", System.Reflection.BindingFlags.InvokeMethod, null, dbs, new object[] {database, null});
				Type dbType = db.GetType();

				object tbls = dbType.InvokeMember("Tables", System.Reflection.BindingFlags.GetProperty, null, db, null);
				Type tblsType = tbls.GetType();

				// The table is looked up by name in the named database, so server, database and
				// table must match those LoadData used.
				object tbl = tblsType.InvokeMember("Item", System.Reflection.BindingFlags.InvokeMethod, null, tbls, new object[] {table, null});
				Type tblType = tbl.GetType();

				// Columns are built in loaded order, so parsed column i lines up with data column
				// i, which CopyRows relies on when it copies by index.
				for(int i=0; i<data.Columns.Count; i++)
				{
					DataColumn col = new DataColumn();
					col.ColumnName = data.Columns[i].ColumnName;
					GlobalFunctions.AddInitialProperties(col);

					// Numeric is tested before date/time, and anything that is neither becomes
					// String. The code is stored in the column's extended properties, where
					// CopyRows reads it.
					int iColumnType = 
						GlobalDataFunctions.IsDataColumnNumeric(data.Columns[i]) ? 
						GlobalConstants.ciColumnTypeNumber : 
						GlobalDataFunctions.IsDataColumnDateTime(data.Columns[i]) ? 
						GlobalConstants.ciColumnTypeDateTime : 
						GlobalConstants.ciColumnTypeLiteral;
						
					col.ExtendedProperties[GlobalConstants.cszColumnType] = iColumnType;

					object columns = tblType.InvokeMember("Columns", System.Reflection.BindingFlags.GetProperty, null, tbl, null);
					Type columnsType = columns.GetType();
					// The SQL-DMO column is looked up by the loaded column's name, so each result
					// column needs a table column with that name.
					object column = columnsType.InvokeMember("Item", System.Reflection.BindingFlags.InvokeMethod, null, columns, new object[] {data.Columns[i].ColumnName});
					Type columnType = column.GetType();
					
					// A bound default is read from Default first; if that is null, the text of the
					// column's DRIDefault constraint is used instead.
					object defaultValue = columnType.InvokeMember("Default", System.Reflection.BindingFlags.GetProperty, null, column, null);
					if (defaultValue == null)
					{
						object driDefault = columnType.InvokeMember("DRIDefault", System.Reflection.BindingFlags.GetProperty, null, column, null);
						if (driDefault != null)
							defaultValue = columnType.InvokeMember("Text", System.Reflection.BindingFlags.GetProperty, null, driDefault, null);
					}

					if(defaultValue != null)
					{
						try 
						{
							// The pattern strips at most one opening parenthesis and quote and one
							// closing quote and parenthesis, and keeps the inner text in group 2:
							// (0) yields 0 and ('abc') yields abc. That text becomes a DateTime, a
							// float or a string, depending on the column type. A value that does
							// not match, or fails to convert, leaves the column without a default.
							Regex r = new Regex(Constants.cszSQLServerREGEXDefault);
							Match m=r.Match(defaultValue.ToString());
							if (m.Success)
								col.DefaultValue = iColumnType == GlobalConstants.ciColumnTypeDateTime ? 
									Convert.ToDateTime(m.Groups[2].Captures[0].ToString()) :
									iColumnType == GlobalConstants.ciColumnTypeNumber ? 
									Convert.ToSingle(m.Groups[2].Captures[0].ToString()) :
									(object) m.Groups[2].Captures[0].ToString();
						}
						catch (Exception) {} // do nothing
					}

					// For number columns, the server's NumericScale seeds the precision property,
					// and CopyRows can only raise it from there.
					if (iColumnType == GlobalConstants.ciColumnTypeNumber)
						col.ExtendedProperties[Constants.cszColumnPrecision] = columnType.InvokeMember("NumericScale", System.Reflection.BindingFlags.GetProperty, null, column, null);
		
					parsed.Columns.Add(col);
				}
				serverType.InvokeMember("DisConnect", System.Reflection.BindingFlags.InvokeMethod, null, dmoServer, null);
			}
			catch (Exception e)
			{
				FireImportError(laststep, string.Empty, e.InnerException ?? e);
				throw new Exception(string.Empty, e.InnerException ?? e);
			}
			
			return CopyRows(data, parsed);
		}

		/// <summary>
		/// Builds the same typed columns as Parse from the loaded data alone, so no default or
		/// schema precision is set here before CopyRows runs.
		/// </summary>
		private DataTable ParseNoDDL(DataTable data, string server, string user, string password, string database, string table)
		{
			DataTable parsed = new DataTable();
			for(int i=0; i<data.Columns.Count; i++)
			{
				DataColumn col = new DataColumn();
				col.ColumnName = data.Columns[i].ColumnName;
				GlobalFunctions.AddInitialProperties(col);

				int iColumnType = 
					GlobalDataFunctions.IsDataColumnNumeric(data.Columns[i]) ? 
					GlobalConstants.ciColumnTypeNumber : 
					GlobalDataFunctions.IsDataColumnDateTime(data.Columns[i]) ? 
					GlobalConstants.ciColumnTypeDateTime : 
					GlobalConstants.ciColumnTypeLiteral;
						
				col.ExtendedProperties[GlobalConstants.cszColumnType] = iColumnType;
		
				parsed.Columns.Add(col);
			}
			
			return CopyRows(data, parsed);
		}

		/// <summary>
		/// Copies rows by index from data into parsed while Interrupted stays false. It fires
		/// FireLoadProgress once per row and refines the column metadata from each non-null value
		/// along the way.
		/// </summary>
		private DataTable CopyRows(DataTable data, DataTable parsed)
		{
			// _currentRecord is class state that both indexes the row being copied and tracks
			// progress; resetting it makes each import start at the first row.
			_currentRecord = 0;
			while(!Interrupted && _currentRecord < data.Rows.Count)
			{
				for(int i=0; i<parsed.Columns.Count; i++)
				{
					// A new row is appended at column 0, so row _currentRecord of parsed exists
					// before any cell is assigned; with zero columns no rows are added.
					if (i == 0)
					{
						DataRow newRow = parsed.NewRow();
						parsed.Rows.Add(newRow);
					}
					if (! Convert.IsDBNull(data.Rows[_currentRecord][i]))
						switch ((int) parsed.Columns[i].ExtendedProperties[GlobalConstants.cszColumnType])
						{
							case GlobalConstants.ciColumnTypeDateTime:
								try
								{
									// HasDate becomes true once any value's date part differs from
									// Constants.cdtDefaultDatabaseDate, and the OR keeps it true
									// after that. Values that cannot be converted are ignored.
									parsed.Columns[i].ExtendedProperties[Constants.cszColumnHasDate] = 
										Convert.ToBoolean(parsed.Columns[i].ExtendedProperties[Constants.cszColumnHasDate]) ||
										(Convert.ToDateTime(data.Rows[_currentRecord][i]).Date != Constants.cdtDefaultDatabaseDate.Date);
								}
								catch (Exception) {} // do nothing
								break;
							case GlobalConstants.ciColumnTypeNumber:
								try
								{
									// The conversion acts as a check: a value that cannot become a
									// float throws and leaves precision unchanged. Otherwise
									// precision becomes the larger of the stored value and this
									// value's precision under the current thread culture, so a
									// stored 2 and a value precision of 4 give 4, and it only
									// grows across rows.
									Convert.ToSingle(data.Rows[_currentRecord][i]);
									parsed.Columns[i].ExtendedProperties[Constants.cszColumnPrecision] =
										Math.Max(Convert.ToInt32(parsed.Columns[i].ExtendedProperties[Constants.cszColumnPrecision]), 
										GlobalFunctions.GetPrecisionLength(data.Rows[_currentRecord][i], System.Threading.Thread.CurrentThread.CurrentCulture));
								}
								catch (Exception) {} // do nothing
								break;
						}

					// The raw value, DBNull included, is copied unchanged whatever the metadata
					// checks above found.
					parsed.Rows[_currentRecord][i] = data.Rows[_currentRecord][i];
				}
				FireLoadProgress();
                                _currentRecord++;
			}
			return parsed;
		}

		/// <summary>
		/// Opens and at once closes a SqlClient connection to show that the server, the credentials
		/// and the optional database can be reached. Any failure is reported under the given error
		/// code and rethrown wrapped.
		/// </summary>
		private void PingObject(ERRORCODE error, string server, string user, string password, string database)
		{
			ERRORCODE laststep = ERRORCODE.NOERROR;
			try
			{
				laststep = error;

				using(SqlConnection con = new SqlConnection(GetConnectionString(server, user, password, database)))
				{
					con.Open();
					con.Close();
				}
			}
			catch (Exception e)
			{
				FireImportError(laststep, string.Empty, e);
				throw new Exception(string.Empty, e);
			}
		}
		#endregion
	}
}
