/*
 * Base for the loaders. It holds the imported table, the record counters and a cancel flag, and
 * raises the progress, record-count and import-error events that subclasses fire while they read.
 * Cancelling works through the CancelEventArgs of LoadProgress and ConversionProgress: each firing
 * overwrites the interrupted flag with the handler's Cancel. ParseViaADOX is the shared second
 * stage. After a subclass fills a raw table, it opens an ADODB connection and an ADOX catalog by
 * COM late binding and builds a typed copy of each column with its kind, default value and scale.
 * It then copies the rows, widening the precision and date flags as it goes.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Data;

namespace GALVETIX.Common.DataParser
{
  /// <summary>
  /// Summary for DataFileLoader.
	/// Base class for any classes that will parse a data file, database table
	///	or text file and convert it into a DataTable.
  /// </summary>
  public class DataFileLoader
  {
		// **************************************************
		// EVENTS AND DELEGATES
		#region Events and Delegates
		/// This event is fired whenever a row has been read from the data source
		/// Can be used to stop loading the data source by assigning a true to
		/// the Cancel property.
    public event CancelEventHandler LoadProgress;

		/// This event is fired whenever a row has been added to the source table
		/// Can be used to stop adding more rows by assigning a true to
		/// the Cancel property.
    public event CancelEventHandler ConversionProgress;

    /// <summary>
    /// Raised before a load or parse failure is rethrown, with the ERRORCODE of the stage reached.
    /// </summary>
    public event ImportErrorHandler ImportError;
    // delegate
    public delegate void ImportErrorHandler(ERRORCODE error, string errorData, Exception e);


    /// <summary>
    /// Raised once a source's row count is known, before its rows are parsed.
    /// </summary>
    public event RecordCountHandler RecordCount;
    // delegate
    public delegate void RecordCountHandler(int nRecordCount);
    #endregion


    // **************************************************
    // CLASS VARIABLES
		#region Class Variables
		protected int _maxRecords = 0;
    /// <summary>
    /// Index of the row ParseViaADOX is copying; after a full run it equals the source row count.
    /// </summary>
    protected int _currentRecord = 0;
    protected DataTable _table = null;
    /// <summary>
    /// Overwritten, not accumulated, by every progress event, so it holds the latest handler
    /// answer. A firing with no handler resets it to false.
    /// </summary>
    private bool _bInterrupted = false;
    /// <summary>
    /// Created unsignaled; this class never sets or waits on it, and it is exposed only through
    /// DataEvent.
    /// </summary>
    private AutoResetEvent _dataEvent = null;
   #endregion


    // **************************************************
    // CLASS EVENTS

    public DataFileLoader()
    {
      _dataEvent = new AutoResetEvent(false);
    }


    // **************************************************
    // CLASS PROPERTIES
    public int MaxRecords
    {
      get
      {
        return _maxRecords;
      }
    }

    public int CurrentRecord
    {
      get
      {
        return _currentRecord;
      }
    }

    public DataTable Data
    {
      get
      {
        return _table;
      }
    }

    protected bool Interrupted
    {
      get
      {
        return _bInterrupted;
      }
    }

    public AutoResetEvent DataEvent
    {
      get
      {
        return _dataEvent;
      }
    }

    // **************************************************
    // CLASS METHODS
    
    /// This function is accessible by all derived class.
    /// It will return an available column number based on a column name.
		public static int GetAvailableColumnNo(int iSeed, DataColumnCollection cols)
		{
			// Starts one past the seed and returns the first number whose formatted name is not
			// already a column. For example, seed 2 with the names for 3 and 4 taken returns 5.
			// The check uses FormatColumnName, so generated names must come from it too.
			int id = iSeed + 1;

			do
			{
				if (!cols.Contains(DataFileLoader.FormatColumnName(id)))
					break;

				++id;
			} while (true);

			return id;
		}
    
		// This function is accessible by all derived class.
    // It will format a column as appropriate.
		public static string FormatColumnName(int no)
		{
      // Reads the "columnName" format from the assembly resources on each call and passes the
      // number as its argument.
      return String.Format(GlobalFunctions.AssemblyResourceManager.GetString("columnName"), no);
		}

    public void FireLoadProgress()
    {
      CancelEventArgs args = new CancelEventArgs();

      if (LoadProgress != null)
        LoadProgress(this, args);

      // With no handler, Cancel stays false, which clears any earlier cancel.
      _bInterrupted = args.Cancel;
    }

    protected void FireConversionProgress()
    {
      CancelEventArgs args = new CancelEventArgs();

      if (ConversionProgress != null)
        ConversionProgress(this, args);

      _bInterrupted = args.Cancel;
    }

    protected void FireRecordCount(int nCount)
    {
      if (RecordCount != null)
        RecordCount(nCount);
    }

    protected void FireImportError(ERRORCODE error, string errorData, Exception e)
    {
      if (ImportError != null)
        ImportError(error, errorData, e);
    }

    // The second table MUST use columns that are the same type and number as the first table.
    protected DataTable ParseViaADOX(DataTable data, string connectionString, string table)
    {
      // Tell the ADO code how we want things parsed
      DataTable dt = new DataTable();

      // error records the stage reached, so the catch reports whether opening the connection or
      // reading the catalog failed.
      ERRORCODE error = ERRORCODE.NOERROR;

      try
      {
        error = ERRORCODE.IMPORTDATA_OPEN;

        // ProgID lookup and CreateInstance late-bind the COM classes, so no compile-time reference
        // to ADODB or ADOX is needed.
        Type connectionType = Type.GetTypeFromProgID("ADODB.Connection");
        object connection = connectionType.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null);

        connectionType.InvokeMember("Open", System.Reflection.BindingFlags.InvokeMethod,
                                      null, connection, new object[] { connectionString, "", "", -1/*adConnectUnspecified*/});

        error = ERRORCODE.IMPORTDATA_READ;

        // Create "catalog" - require some .dlls in the GAC that provide schema info
        // this needs to be installed with the adoxcm.msm
        Type adoxType = System.Type.GetTypeFromProgID("ADOX.Catalog");
        object adoxCatalog = adoxType.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null);

        // Open catalog based on connection for ADOX "cm.Tables"
        adoxType.InvokeMember("ActiveConnection", System.Reflection.BindingFlags.SetProperty, null, adoxCatalog, new object[] { connection });

        // Builds one output column per source column, with the same order and names, because the
        // row loop below addresses both tables by position.
        for (int iColumn = 0; iColumn < data.Columns.Count; ++iColumn)
        {
          DataColumn column = new DataColumn();
          column.ColumnName = data.Columns[iColumn].ColumnName;

          // Seeds Precision 0 and HasDate false as the starting values the row loop widens; the
          // kind set here is replaced next.
          GlobalFunctions.AddInitialProperties(column);

          // Convert type to what is expected for ADOX
          int iType = GlobalDataFunctions.IsDataColumnNumeric(data.Columns[iColumn]) ? GlobalConstants.ciColumnTypeNumber : (GlobalDataFunctions.IsDataColumnDateTime(data.Columns[iColumn]) ? GlobalConstants.ciColumnTypeDateTime : GlobalConstants.ciColumnTypeLiteral);
          // Numeric is tested before date-time, and anything else is literal text. The kind comes
          // from the source column's type or its existing ColumnType property.
          column.ExtendedProperties[GlobalConstants.cszColumnType] = iType;

          object tables = adoxType.InvokeMember("Tables", System.Reflection.BindingFlags.GetProperty, null, adoxCatalog, null);
          Type tablesType = tables.GetType();

          // The table is found by name in the catalog and the column by the DataTable column name.
          // A name with no match throws into the outer catch and stops the whole parse.
          object cmTable = tablesType.InvokeMember("Item", System.Reflection.BindingFlags.GetProperty, null, tables, new object[] { table });
          Type cmTableType = cmTable.GetType();

          object cmColumns = cmTableType.InvokeMember("Columns", System.Reflection.BindingFlags.GetProperty, null, cmTable, null);
          Type cmColumnsType = cmColumns.GetType();
          
          // Get column from table in database based on column name in DataTable object.
          object cmColumn = cmColumnsType.InvokeMember("Item", System.Reflection.BindingFlags.GetProperty, null, cmColumns, new object[] { column.ColumnName });
          Type cmColumnType = cmColumn.GetType();

          // Get DEFAULT constraint from MS ADOX use regexp to trim extra quotes "'xxx'"... Default comes back as an object
          // May need to trap ADOX exceptions to deal with not all providers supplying default values
          // Get Properties as returned from ADOX with spurious extra quotes in string
          try
          {
            // The provider's "Default" property holds the column default, read through reflection
            // like the rest.
            object cmProperties = cmColumnType.InvokeMember("Properties", System.Reflection.BindingFlags.GetProperty, null, cmColumn, null);
            Type cmPropertiesType = cmProperties.GetType();
            object cmPropertyDefault = cmPropertiesType.InvokeMember("Item", System.Reflection.BindingFlags.GetProperty, null, cmProperties, new object[] { Constants.csDefaultDatabaseColumnProperty });
            Type cmPropertyType = cmPropertyDefault.GetType();
            object defaultValue = cmPropertyType.InvokeMember("Value", System.Reflection.BindingFlags.GetProperty, null, cmPropertyDefault, null);

            if (defaultValue != null)
            {
              // Group 2 is the text between optional double quotes, so a raw default "abc" gives
              // abc. A value with a quote inside fails the match and leaves DefaultValue unset.
              System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(Constants.cszADOXREGEXDefault);
              System.Text.RegularExpressions.Match mtch = rx.Match(defaultValue.ToString());
              if (mtch.Success)
              {
                try
                {
                  // Converted with the current culture: dates by ToDateTime and numbers by
                  // ToSingle, so a numeric default is held as a float, while text stays a string.
                  string val = mtch.Groups[2].Captures[0].ToString();

                  // Convert to add to schema for faster access box in Export and Import Wizards NB. assuming dot syntax
                  column.DefaultValue = (iType == GlobalConstants.ciColumnTypeDateTime) ? (object)Convert.ToDateTime(val) : ((iType == GlobalConstants.ciColumnTypeNumber) ? (object)Convert.ToSingle(val) : (object)val);
                }
                catch (Exception) {}
                // Do nothing if this fails, just catch exception if can't convert from "'xxx'" text string
              }
            }
          }
          catch (Exception) {}
          // Do nothing if this fails, just catch exception if can't get Default value from properties
          // or MS ADOX not installed

          // following only applies to numerics - does not make sense to have a more precise date value than day.
          if (iType == GlobalConstants.ciColumnTypeNumber)
            column.ExtendedProperties[Constants.cszColumnPrecision] = cmColumnType.InvokeMember("NumericScale", System.Reflection.BindingFlags.GetProperty, null, cmColumn, null);

          dt.Columns.Add(column);
        }

        // Reached only when every column was built; on failure the catch below runs instead.
        connectionType.InvokeMember("Close", System.Reflection.BindingFlags.InvokeMethod, null, connection, null);
      }
      catch (Exception e)  
      {
        // InvokeMember wraps a COM error in a TargetInvocationException, which is why its
        // InnerException is the one reported and rethrown; an unwrapped error goes as it is.
        FireImportError(error, String.Empty, e.InnerException ?? e);
        throw new Exception(String.Empty, e.InnerException ?? e);
      }

      // Do stuff
      _currentRecord = 0;
      // Copies rows by index until all are done or a progress handler cancels. The check comes
      // before each row, so a cancel raised after row n still leaves row n complete.
      while (!this.Interrupted && _currentRecord < data.Rows.Count)
      {
        for (int column = 0; column < dt.Columns.Count; ++column)
        {
          // The new row is added before its cells are set. Cells are then reached through
          // dt.Rows[_currentRecord], which relies on dt staying in step with the source index.
          if (column == 0)
          {
            DataRow r = dt.NewRow();
            dt.Rows.Add(r);
          }

          if (!Convert.IsDBNull(data.Rows[_currentRecord][column]))
          {
            switch ((int) (dt.Columns[column].ExtendedProperties[GlobalConstants.cszColumnType]))
            {
              case GlobalConstants.ciColumnTypeDateTime:
                try
                {
                  // HasDate turns true, and stays true, once any value's date part differs from
                  // the default database date, so a column of pure times keeps it false. Values
                  // that fail to convert leave it unchanged.
                  dt.Columns[column].ExtendedProperties[Constants.cszColumnHasDate] = Convert.ToBoolean(dt.Columns[column].ExtendedProperties[Constants.cszColumnHasDate]) || (Convert.ToDateTime(data.Rows[_currentRecord][column]).Date.Equals(Constants.cdtDefaultDatabaseDate.Date) == false);
                }
                catch (Exception) {}
                break;
              case GlobalConstants.ciColumnTypeNumber:
                try
                {
                  // The ToSingle call only tests that the value converts; a failure leaves
                  // precision as it was. Otherwise precision becomes the largest decimal-digit
                  // count seen, so 1.5 and then 2.125 gives 3.
                  Convert.ToSingle(data.Rows[_currentRecord][column]);
                  dt.Columns[column].ExtendedProperties[Constants.cszColumnPrecision] = Math.Max(Convert.ToInt32(dt.Columns[column].ExtendedProperties[Constants.cszColumnPrecision]), GlobalFunctions.GetPrecisionLength(data.Rows[_currentRecord][column], System.Threading.Thread.CurrentThread.CurrentCulture));
                }
                catch (Exception) {}
                break;
            }
          }

          // The raw source value is copied whatever its kind; DBNull cells are copied too but do
          // not change the column properties.
          dt.Rows[_currentRecord][column] = data.Rows[_currentRecord][column];
        }

        // Fires once per copied row and may set the cancel flag that ends the loop.
        FireLoadProgress();

        ++_currentRecord;
      }

      return dt;
    }

    public bool IsDatabaseEnabled()
    {
			try
			{
        Type connectionType = Type.GetTypeFromProgID("ADODB.Connection");
        object connection = connectionType.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null);

        // Compares the ADODB Version string with the minimum as version numbers. Below it, or when
        // the COM class cannot be created or read, the database loaders count as unavailable.
        if (new Version((string)connectionType.InvokeMember("Version", System.Reflection.BindingFlags.GetProperty, null, connection, null)) < new Version(Constants.cszMinimumMDACVersion))
          return false;
			}
			catch (System.Exception)
			{
        return false;
      }
      
			return true;
    }

    /// <summary>
    /// Reads the schema of the underlying data source.
    /// May pop up a dialog.
    /// </summary>
    public virtual void StartMonitor()
    {
    }

    /// <summary>
    /// Does nothing
    /// </summary>
    public virtual void StopMonitor()
    {
    }

    /// <summary>
    /// Reads the actual data and parse it into a DataTable.
    /// Can be cancelled.
    /// </summary>
    public virtual void ReadAndParseData()
    {
    }
  }
}
