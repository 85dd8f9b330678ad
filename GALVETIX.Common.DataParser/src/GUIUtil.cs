/*
 * Declares delegate types for methods that take one object argument or none.
 */
namespace GALVETIX.Common.DataParser
{
	public class GUIUtil
	{
		public delegate void OneParamMethod( object param1 );
		public delegate void NoParamMethod();
	}
}
