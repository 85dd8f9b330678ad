/*
 * Holds the extended-property key and the integer codes that mark an imported column as text,
 * number or date-time; ParseViaADOX writes them and the column tests read them.
 */
namespace GALVETIX.Common.DataParser
{
	/// <summary>
	/// Summary for GlobalConstants.
	/// </summary>
	public class GlobalConstants
  {
    // Extended property to indicate whether column is numeric, text, dates only or times and dates
    // This overtakes this.IsDataColumnNumeric(Column Column)
    public const string cszColumnType = "ColumnType";
    public const int ciColumnTypeLiteral = 0;
    public const int ciColumnTypeNumber = 1;
    public const int ciColumnTypeDateTime = 2;
		public const string cszNoDateFormat = "T";

		public GlobalConstants()
		{
		}
	}
}
