/*
 * Holds shared string and integer constants: file extensions, registry key paths paired with value
 * names, executable and file names, a count and a version string. Nothing here reads them. Because
 * they are const, their values are compiled into every assembly that references them, so changing
 * one requires rebuilding those assemblies.
 */
namespace GALVETIX.Common.Utils
{
   public class SharedConstants
   {
      #region Const Definitions
      public const string cszCompressedExtension = ".compressed";
      public const string cszUncompressedExtension = ".uncompressed";

      public const string cszMSInfoPath = @"Software\Microsoft\Shared Tools\MSInfo";
      public const string cszMSInfoPathValue = "Path";
      public const string cszAltMSInfoPath = @"Software\Microsoft\Shared Tools Location";
      public const string cszAltMSInfoPathValue = "MSInfo";
      public const string cszAltMSInfoPathProcess = "MSInfo32.exe";

      public const int ciLogHistoryFiles = 5;

      public const string cszSupportApplication = "SupportApp.exe";

      public const string cszLicenseFile	= "License.rtf";

      public const string cszLanguageVersion = "1.0";
      public const string cszLanguageFile = "language";
      #endregion
   }
}
