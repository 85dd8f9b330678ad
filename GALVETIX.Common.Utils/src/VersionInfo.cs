using System;
using System.Reflection;

namespace GALVETIX.Common.Utils
{
   public class VersionInfo
   {
      public const string cszCopyrightInfo = "Copyright © 2009 WelneVia Corporation. All rights reserved.";
      public const string cszProductInfo = "WelneVia Data Visualization Tools";
      public const string cszCompanyInfo = "WelneVia Corporation";

      public static string ProductName
      {
         get
         {
            // If the entry assembly has no AssemblyTitleAttribute, the lookup returns null and
            // reading Title throws.
            return ((AssemblyTitleAttribute)Attribute.GetCustomAttribute( Assembly.GetEntryAssembly(), typeof( AssemblyTitleAttribute ) )).Title;
         }
      }
   }
}
