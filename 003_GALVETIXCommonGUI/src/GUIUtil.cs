namespace GALVETIX.Common.GUI
{
	public class GUIUtil
	{
		public delegate void NoParamMethod();
	}
}
