using System.Resources;
using System.Reflection;
using GALVETIX.Common.Mapper;
using GALVETIX.Common.DataParser;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GALVETIX.Common.DataLoader
{
	/// <summary>
	/// Summary description for GlobalFunctions.
	/// </summary>
	public class GlobalFunctions
	{
		public static ResourceManager AssemblyResourceManager
		{
			get 
			{
				return new ResourceManager(
					Constants.cszMainResourceFile, 
					Assembly.GetExecutingAssembly());
			}
		}

		public static string AllFilesFilter
		{
			get {return "|"+AssemblyResourceManager.GetString("filterAllFiles");}
		}

		public static string GetDefaultDSNPath()
		{
			string path = string.Empty;
			try
			{
				// please do note that I couldn't find a API to extract the CommonFiles directory
				using(RegistryKey regKey = Registry.LocalMachine.OpenSubKey(Constants.cszCommonFilesDirKey))
				{
					if(regKey != null)
					{
						path = regKey.GetValue(Constants.cszCommonFilesDirValue).ToString() + Constants.cszODBCDataSourceDir;
					}
				}
			}
			catch
			{
				// nothing to do, if we are not able to determine the path, we will let the user use his/her own
			}
			return path;

		}
	}
}
