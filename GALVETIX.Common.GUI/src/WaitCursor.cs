/*
 * Shows the wait cursor, and a small window with a text over the owner form, while long work runs
 * on the GUI thread. Dispose (the end of a using block) takes both away again; the static Stop does
 * it early, e.g. before a message box has to be shown in the middle of the work.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALVETIX.Common.GUI
{
	public class WaitCursor : IDisposable
	{
		// the wait cursor that runs now; Stop ends it
		private static WaitCursor _current = null;

		private WaitCursor _previous = null;
		private Cursor _oldCursor = null;
		private Form _dialog = null;
		private bool _dialogWasShown = false;

		public WaitCursor( Form owner, string text )
		{
			_oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			// the text is shown only over a form that is on screen
			if ( null != owner && owner.Visible )
			{
				Label label = new Label();
				label.Dock = DockStyle.Fill;
				label.TextAlign = ContentAlignment.MiddleCenter;
				label.Text = text;

				_dialog = new Form();
				_dialog.FormBorderStyle = FormBorderStyle.FixedSingle;
				_dialog.ControlBox = false;
				_dialog.ShowInTaskbar = false;
				_dialog.StartPosition = FormStartPosition.Manual;
				_dialog.ClientSize = new Size( 300, 60 );
				_dialog.Location = new Point( owner.Left + ( owner.Width - _dialog.Width ) / 2, owner.Top + ( owner.Height - _dialog.Height ) / 2 );
				_dialog.Controls.Add( label );
				_dialog.Cursor = Cursors.WaitCursor;
				_dialog.Show( owner );
				// the work blocks the message loop: paint now
				_dialog.Update();
				_dialogWasShown = true;
			}

			_previous = _current;
			_current = this;
		}

		/// <summary>
		/// True when the text window was shown (it takes the focus from the owner's controls).
		/// </summary>
		public bool DialogWasShown
		{
			get { return _dialogWasShown; }
		}

		/// <summary>
		/// Ends the wait cursor that runs now, if any.
		/// </summary>
		public static void Stop()
		{
			if ( null != _current )
			{
				_current.Dispose();
			}
		}

		public void Dispose()
		{
			if ( null != _dialog )
			{
				_dialog.Close();
				_dialog.Dispose();
				_dialog = null;
			}
			if ( null != _oldCursor )
			{
				Cursor.Current = _oldCursor;
				_oldCursor = null;
			}
			if ( this == _current )
			{
				_current = _previous;
			}
		}
	}
}
