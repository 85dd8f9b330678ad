/*
 * Base user control of the library's panels. Like baseDialog it gives subclasses a shared
 * ResettingControls flag, held while code sets controls so that their change handlers stay quiet.
 */
using System.Windows.Forms;
using GALVETIX.Common.Utils;

namespace GALVETIX.Common.GUI.Controls
{
	public class baseUserControl : System.Windows.Forms.UserControl
	{
		private BooleanValue _resettingControls = new BooleanValue( false );

		/// <summary>
		/// The same BooleanValue instance is returned on every read, so changes made through it are
		/// seen by all callers.
		/// </summary>
		protected BooleanValue ResettingControls
		{
			get { return _resettingControls; }
		}
	}
}
