/*
 * Text box that is always multiline, because its Multiline setter ignores the value, and that
 * passes a plain Return to dialog-key processing as Alt+Return, then inserts the line break itself.
 */
using System.Windows.Forms;

namespace GALVETIX.Common.GUI.Controls
{
	/// <summary>
	/// Summary description for baseMultilineTextBox.
	/// </summary>
	public class baseMultilineTextBox : TextBox
	{

		public baseMultilineTextBox()
		{
		}

		public bool Multiline
		{
			get 
			{
				return base.Multiline;
			}
			set 
			{
				base.Multiline = true; // we need multiline
			}
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Return) { // prevent default dialog from clossing when in multiline
				if (!base.ProcessDialogKey (Keys.Alt | Keys.Return))
					SelectedText = System.Environment.NewLine; // not left to the native edit control: Mono's drops the key
				return true;
			}
			return base.ProcessDialogKey (keyData);
		}

	}
}
