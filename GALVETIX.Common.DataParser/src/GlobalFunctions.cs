/*
 * Small helpers shared by the loaders: a resource manager for the assembly's localized strings,
 * the starting extended properties for a parsed column, and a count of the decimal digits in a
 * value's text.
 */
using System;
using System.Data;
using System.Resources;
using System.Reflection;
using System.Globalization;

namespace GALVETIX.Common.DataParser
{
	/// <summary>
	/// Summary for GlobalFunctions.
	/// </summary>
	public class GlobalFunctions
	{
    /// Use this to get back the assembly's resource manager.
    public static ResourceManager AssemblyResourceManager
    {
      // NOTE. Much more efficient to put this creation code in a static constructor
      // But then internationalization doesn't work.
      // In a Class Library can't get ProductName or ProductVersion, not an Executing
      // program, so we need to hardcode.

      get
      {
        // Getting embedded resource for this dll
        return new ResourceManager(Constants.cszMainResourceFile, Assembly.GetExecutingAssembly());
      }
    }

    /// <summary>
    /// ParseViaADOX only raises Precision and HasDate from the rows, so these starting values must
    /// be the lowest.
    /// </summary>
    public static void AddInitialProperties(DataColumn column)
    {
      // Specific extended properties
      column.ExtendedProperties[GlobalConstants.cszColumnType] = GlobalConstants.ciColumnTypeNumber; // default
      column.ExtendedProperties[Constants.cszColumnPrecision] = 0; // Default, i.e., no decimal places
      column.ExtendedProperties[Constants.cszColumnHasDate] = false; // Default, i.e., no date component
    }

    public static int GetPrecisionLength(object val, CultureInfo culture)
    {
			// Spaces are removed, then the chars after the culture's decimal separator are counted
			// and capped. For example, 12.345 with a "." separator gives 6 - 2 - 1 = 3; text with
			// no separator gives 0.
			string sVal = val.ToString().Replace(@" ", String.Empty);
      int decis = sVal.IndexOf(culture.NumberFormat.NumberDecimalSeparator);
      return Math.Min((decis >= 0) ? sVal.Length - decis - culture.NumberFormat.NumberDecimalSeparator.Length : 0, Constants.ciMaxSignificantDigits);
    }
  }
}
