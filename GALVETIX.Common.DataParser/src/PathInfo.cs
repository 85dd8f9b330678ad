/*
 * Builds a per-user storage folder path under the local application data folder, and numbered
 * archive file names.
 */
using System;
using System.IO;

namespace GALVETIX.Common.DataParser
{
	public class PathInfo
	{
		public PathInfo()
		{
		}

		public static string GetPath()
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
				Path.DirectorySeparatorChar + cszShortCompanyName + Path.DirectorySeparatorChar;
		}

		/// <summary>
		/// Drops the extension and appends the number in the same folder, so app.log with iNo 2
		/// becomes app.2.
		/// </summary>
		public static string ArcFileName(string fileName, int iNo)
		{
			return string.Format("{0}.{1}", Path.Combine(Path.GetDirectoryName(fileName), 
				Path.GetFileNameWithoutExtension(fileName)), iNo);
		}

		public const string cszShortCompanyName = "WelneVia";
	}
}
