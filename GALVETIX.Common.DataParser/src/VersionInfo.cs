using System;
using System.Reflection;

namespace GALVETIX.Common.DataParser
{
	public class VersionInfo
	{
		public VersionInfo()
		{
		}

		public static string ProductName
		{
			get
			{ 
				return ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyTitleAttribute))).Title;
			}
		}

		public const string cszCopyrightInfo = "Copyright © 2009 WelneVia Corporation. All rights reserved.";
		public const string cszProductInfo = "WelneVia Data Visualization Tools";
		public const string cszCompanyInfo = "WelneVia Corporation";

	}
}
