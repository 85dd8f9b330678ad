/*
 * Holds shared constants: extensions for compressed and uncompressed data, locations for an MSInfo
 * executable, a log history count, a support application name, and language resource names.
 */
namespace GALVETIX.Common.DataParser
{
	public class SharedConstants
	{
		public const string cszCompressedExtension = ".compressed";
		public const string cszUncompressedExtension = ".uncompressed";

		/// <summary>
		/// The first key path and value name, then an alternate key path, value name and executable
		/// name.
		/// </summary>
		public const string cszMSInfoPath = "Software\\Microsoft\\Shared Tools\\MSInfo"; 
		public const string cszMSInfoPathValue = "Path";
		public const string cszAltMSInfoPath = "Software\\Microsoft\\Shared Tools Location"; 
		public const string cszAltMSInfoPathValue = "MSInfo";
		public const string cszAltMSInfoPathProcess = "MSInfo32.exe";

		public const int ciLogHistoryFiles = 5;

		public const string cszSupportApplication = "SupportApp.exe";

		// Language Stuff
		public const string cszLicenseFile = "License.rtf";
		public const string cszLanguageVersion = "1.0";
		public const string cszLanguageFile = "language";
	}
}
