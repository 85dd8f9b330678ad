/*
 * Holds the loader's shared names: its resource base name, file-kind keys and file name prefixes,
 * registry key and value names, an ODBC data-source subfolder, embedded icon resource names and
 * file extensions.
 */
namespace GALVETIX.Common.DataLoader
{
	/// <summary>
	/// Summary description for Constants.
	/// </summary>
	public class Constants
	{
		public const string cszMainResourceFile		= "GALVETIX.Common.DataLoader.DataLoader";

		public const string cszDelimitedFile        = "delimited";
		public const string cszRegionalOptionsFile	= "regoptions";

		public const string csMSAccessFileNamePrefix	= "MSACCESS";
		public const string csSQLServerFileNamePrefix	= "SQLSERVER";
		public const string csODBCFileNamePrefix		= "ODBC";

		public const string cszCommonFilesDirKey		= @"SOFTWARE\Microsoft\Windows\CurrentVersion";
		public const string cszCommonFilesDirValue		= "CommonFilesDir";
		/// <summary>
		/// This begins and ends with a backslash, so a folder path, this value and a file name can
		/// be joined by plain concatenation.
		/// </summary>
		public const string cszODBCDataSourceDir		=  @"\ODBC\Data Sources\";
		
		/// <summary>
		/// This field is static rather than const, so it is computed once when the class
		/// initializes, and a failure there surfaces as a TypeInitializationException when it is
		/// read.
		/// </summary>
		public static string csDSNDefaultPath= GlobalFunctions.GetDefaultDSNPath();

		// icon resources 
		public const string cszFixedLengthIcon			= "GALVETIX.Common.DataLoader.Images.fixed.ico";
		public const string cszCSVIcon					= "GALVETIX.Common.DataLoader.Images.csv.ico";
		public const string cszTextIcon					= "GALVETIX.Common.DataLoader.Images.text.ico";
		public const string cszAccessIcon				= "GALVETIX.Common.DataLoader.Images.access.ico";
		public const string cszSQLServerIcon			= "GALVETIX.Common.DataLoader.Images.sqlserver.ico";
		public const string cszODBCIcon					= "GALVETIX.Common.DataLoader.Images.odbc.ico";

		public const string cszExtensionCSV				= ".csv";
		public const string cszExtensionText			= ".txt";
		public const string cszExtensionMDB				= ".mdb";
	}
}
