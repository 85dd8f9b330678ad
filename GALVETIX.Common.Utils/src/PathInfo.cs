/*
 * Builds per-user paths: GetPath returns the local application data folder plus a fixed subfolder,
 * ending in a separator, and ArcFileName returns a file's numbered archive name.
 */
using System;
using System.IO;

namespace GALVETIX.Common.Utils
{
   public class PathInfo
   {
      public const string cszShortCompanyName = "WelneVia";

      public static string GetPath()
      {
         return Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ) +
            Path.DirectorySeparatorChar +
            cszShortCompanyName +
            Path.DirectorySeparatorChar;
      }

      /// <summary>
      /// Example: logs\app.txt with 2 gives logs\app.2; the extension is replaced, not kept.
      /// </summary>
      public static string ArcFileName( string fileName, int iNo)
      {
         return String.Format( "{0}.{1}",
            Path.Combine( Path.GetDirectoryName( fileName ), Path.GetFileNameWithoutExtension( fileName ) ), iNo );
      }
   }
}
