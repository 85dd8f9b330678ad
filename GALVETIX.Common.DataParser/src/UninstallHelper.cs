/*
 * Declares an empty helper class with only a default constructor.
 */
namespace GALVETIX.Common.DataParser
{
	public class UninstallHelper
	{
		public UninstallHelper()
		{
		}
	}
}
