/*
 * Gathers constants shared by the loaders: extended-property keys, connection-string and SELECT
 * templates filled by String.Format, regex patterns that strip quotes from column defaults, schema
 * filter names and numeric limits.
 */
using System;

namespace GALVETIX.Common.DataParser
{
	/// <summary>
	/// Summary for Constants.
	/// </summary>
	public class Constants
	{
		public const string cszMainResourceFile = "GALVETIX.Common.DataParser.DataParser"; // assumes we have a Resources folder
		public const string cszColumnPrecision = "Precision";
		public const string cszColumnHasDate = "HasDate";

    // Replacable actions
    public const string csMSAccessProvider = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};";
    /// <summary>
    /// Each credential template is appended only when its value is given, in GetConnectionString,
    /// which wraps every value in double quotes.
    /// </summary>
    public const string csMSAccessPassword = "Jet OLEDB:Database Password={0};";
    public const string csMSAccessUserPassword = "User ID={0};Password={1};";
    public const string csMSAccessSystemDB = "Jet OLEDB:System Database={0}";
    public const string csMSAccessSQLSelect = "SELECT * FROM [{0}]";

    // Note: Server and Database need to be before User ID in string to Open connection in SqlConnection
    public const string csSQLServerServer = "Server=\"{0}\";";
    public const string csSQLServerUserPassword = "User ID={0};Password={1};";
    public const string csSQLServerWindowsAccount = "Integrated Security=true;"; // Unnecessary but more readable than {2} in string
    public const string csSQLServerDatabase = "Database={0};";
    public const string csSQLServerSQLSelect = "SELECT * FROM [{0}]";

    /// <summary>
    /// Group 2 is the text between optional surrounding double quotes; ParseViaADOX takes it as the
    /// column default.
    /// </summary>
    public const string cszADOXREGEXDefault = "^(\"?)([^\"]*)(\"?)$";
    /// <summary>
    /// Same shape for optional parentheses and single quotes, so ('x') gives x in group 2.
    /// </summary>
    public const string cszSQLServerREGEXDefault = "^(\\(?\'?)([^\'\\)]*)(\'?\\)?)$";

    // ODBC Options
    public const string csODBCDSN = "DSN={0}";
    public const string csODBCFileDSN = "FILEDSN={0}";
    /// <summary>
    /// ODBC table names go inside double quotes, so ODBCLoader doubles any double quote in the
    /// name.
    /// </summary>
    public const string csODBCSQLSelect = "SELECT * FROM \"{0}\"";

    /// <summary>
    /// SQL Schema
    /// </summary>
    /// Used to copied the table names in a Schema query result
    public const string csSchemaFilterTables = "TABLE";
    public const string csSchemaColumnTableName = "TABLE_NAME";

    /// <summary>
    /// Name that DataAdapter.Fill gives the first table it creates in a DataSet; used to find the
    /// loaded rows.
    /// </summary>
    public const string csDefaultTable = "Table";
    public const string csDefaultDatabaseColumnProperty = "Default";

    public const string cszMinimumMDACVersion = "2.6";
    /// <summary>
    /// Upper bound on the precision GetPrecisionLength reports.
    /// </summary>
    public const int ciMaxSignificantDigits = 15; // Number of significant digits in a float

    /// <summary>
    /// Its date part is compared in ParseViaADOX to decide whether a date-time column holds real
    /// dates.
    /// </summary>
    public static DateTime cdtDefaultDatabaseDate = (new DateTime(1899,12,30)).Date;

		public Constants()
		{
		}
	}
}
