/*
 * Drawing helpers shared by the controls.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GALVETIX.Common.GUI
{
	public class GUIFunctions
	{
		/// <summary>
		/// A greyed copy of image, as a disabled control shows it, on the control's background colour.
		/// </summary>
		public static Image GetDisabledImage( Control control, Bitmap image )
		{
			Bitmap disabled = new Bitmap( image.Width, image.Height );
			using ( Graphics g = Graphics.FromImage( disabled ) )
				ControlPaint.DrawImageDisabled( g, image, 0, 0, control.BackColor );
			return disabled;
		}
	}
}
