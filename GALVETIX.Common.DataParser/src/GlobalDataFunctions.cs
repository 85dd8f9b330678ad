/*
 * Classifies a DataColumn as numeric or date-time by its ColumnType extended property or by its
 * CLR data type. ParseViaADOX runs the two tests, numeric first, to choose each column's kind.
 */
using System;
using System.Data;

namespace GALVETIX.Common.DataParser
{
	/// <summary>
	/// Summary for GlobalDataFunctions.
	/// </summary>
	public class GlobalDataFunctions
	{
    /// <summary>
    /// Returns true if the data column type appears to be numeric
    /// </summary>
    /// <param name="column">The column to be tested</param>
    public static bool IsDataColumnNumeric(DataColumn column)
    {
      Type oType = column.DataType;

      // The property check is ORed with the type checks. A number code makes any column numeric,
      // but a literal code does not stop an int column from counting as numeric. TimeSpan also
      // counts as numeric here.
      if ((column.ExtendedProperties.ContainsKey(GlobalConstants.cszColumnType) && Convert.ToInt32(column.ExtendedProperties[GlobalConstants.cszColumnType]) == GlobalConstants.ciColumnTypeNumber) || oType == typeof(Byte) ||
        oType == typeof(Decimal) ||
        oType == typeof(double) ||
        oType == typeof(short) ||
        oType == typeof(int) ||
        oType == typeof(long) ||
        oType == typeof(sbyte) ||
        oType == typeof(float) ||
        oType == typeof(TimeSpan) ||
        oType == typeof(ushort) ||
        oType == typeof(uint) ||
        oType == typeof(ulong))
        return true;

      return false;
    }

    /// <summary>
    /// Returns true if the data column type appears to be a DateTime
    /// </summary>
    /// <param name="column">The column to be tested</param>
    public static bool IsDataColumnDateTime(DataColumn column)
    {
      Type oType = column.DataType;
      return (column.ExtendedProperties.ContainsKey(GlobalConstants.cszColumnType) && Convert.ToInt32(column.ExtendedProperties[GlobalConstants.cszColumnType]) == GlobalConstants.ciColumnTypeDateTime) || oType == typeof(DateTime);
    }
	}
}
