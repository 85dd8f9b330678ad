/*
 * Link label that always reports a hand cursor, underlines only while the mouse is over it, and
 * shifts its text right to leave room for Image. The LinkBehavior setter ignores outside
 * assignments and forces HoverUnderline. The mouse enter and leave handlers briefly set
 * _bSetBehavior so that their own AlwaysUnderline and NeverUnderline values get through.
 * Right-button presses never reach the base.
 */
using System;
using System.Windows.Forms;

namespace GALVETIX.Common.GUI.Controls
{
	/// <summary>
	/// Summary description for baseLinkLabel.
	/// </summary>
	public class baseLinkLabel : System.Windows.Forms.LinkLabel
	{	
		/// <summary>
		/// When true, LinkBehavior's setter takes the given value; it is true only inside the mouse
		/// enter and leave handlers.
		/// </summary>
		private bool _bSetBehavior	= false;

		public baseLinkLabel()
		{
		}


		public override Cursor Cursor
		{
			get 
			{
				return System.Windows.Forms.Cursors.Hand;
			}
			set 
			{
				base.Cursor = value;
			}
		}

		public override string Text 
		{
			get 
			{
				return base.Text;
			}
			set 
			{
				char	cSpace  = ' ';
				int		ix		= 0;

				if (this.Image != null)
				{
					// Measuring needs the window handle, so setting Text while Image is set
					// creates the handle. For an image 32 wide and a space 4 wide, 32/4 + 2 gives
					// 10 leading spaces.
					float fSpaceW;
					using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(this.Handle))
						fSpaceW = g.MeasureString(cSpace.ToString(), Font).Width; // this is different than using
																																// this.CreateGraphics().MeasureString()
					ix = Convert.ToInt32(this.Image.Width/fSpaceW)+2;
				}
				// Leading spaces are trimmed first so repeated assignments do not pile up padding.
				// The link area starts after the padding, so "Go" with 10 spaces gets LinkArea(10,
				// 2).
				string		strText = value.TrimStart(cSpace);
				base.Text = strText.PadLeft(strText.Length + ix, cSpace);
				base.LinkArea = new LinkArea(ix, base.Text.Length-ix);
			}
		}

		public LinkBehavior LinkBehavior 
		{
			get 
			{
				return base.LinkBehavior;
			}
			set 
			{
				if (_bSetBehavior) {
					base.LinkBehavior = value;
				} else {
					base.LinkBehavior = LinkBehavior.HoverUnderline; // hover - only on non-pre 4.0 IE
				}
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			_bSetBehavior	= true;
			LinkBehavior	= LinkBehavior.AlwaysUnderline;
			_bSetBehavior	= false;
			base.OnMouseEnter (e); // leave it to the base to handle
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right) // right click does not leave control
				return;
			base.OnMouseDown (e);
		}


		#region Private Methods

        private void InitializeComponent()
        {
            this.Cursor	= Cursors.Hand;
        }

		#endregion

		protected override void OnMouseLeave(EventArgs e)
		{
			_bSetBehavior	= true;
			LinkBehavior	= LinkBehavior.NeverUnderline;
			_bSetBehavior	= false;
			base.OnMouseLeave (e); // leave it to the base to handle
		}
	}
}
