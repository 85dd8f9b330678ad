using System;
using System.Reflection;

namespace GALVETIX.Common.GUI
{
	public class VersionInfo
	{
		public static string ProductName
		{
			get
			{
				return ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyTitleAttribute))).Title;
			}
		}
	}
}
