/*
 * Base form for fixed-size dialogs that load their layout and help settings from resources. The
 * help provider is then pointed at a shared help file. The system close command is routed to the
 * dialog's CancelButton, and the dialog is hidden from the taskbar when it has an owner.
 * Subclasses share a ResettingControls flag.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using GALVETIX.Common.Utils;

namespace GALVETIX.Common.GUI.Dialogs
{
	public class baseDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Exposed to subclasses through ResettingControls.
		/// </summary>
		private GALVETIX.Common.Utils.BooleanValue _resettingControls = new GALVETIX.Common.Utils.BooleanValue( false );
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the help keyword, navigator, string and show-help settings that
		/// InitializeComponent reads from resources.
		/// </summary>
		protected System.Windows.Forms.HelpProvider baseHelpProvider;

		/// <summary>
		/// InitializeComponent sets HelpNamespace from resources first; the assignment below must
		/// come after it, or the resource value would replace Constants.cszHelpFile.
		/// </summary>
		public baseDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// This dialog needs to know where the help file is /////////
			baseHelpProvider.HelpNamespace = Constants.cszHelpFile;
			/////////////////////////////////////////////////////////////
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new ResourceManager(typeof(baseDialog));
			this.baseHelpProvider = new System.Windows.Forms.HelpProvider();
			//
			// baseHelpProvider
			//
			this.baseHelpProvider.HelpNamespace = ((string)(resources.GetObject("baseHelpProvider.HelpNamespace")));
			//
			// baseDialog
			//
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.baseHelpProvider.SetHelpKeyword(this, ((string)(resources.GetObject("$this.HelpKeyword"))));
			this.baseHelpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.baseHelpProvider.SetHelpString(this, ((string)(resources.GetObject("$this.HelpString"))));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "baseDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.baseHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = ((string)(resources.GetObject("$this.Text")));
		}
		#endregion

		/// <summary>
		/// We need to be able to customize the 'ShowInTaskbar' property before 
		/// the underlying form frame is created.  
		/// </summary>
		/// <param name="owner"></param>
		/// <returns></returns>
		public new DialogResult ShowDialog(IWin32Window owner)
		{
			// If there's an owner, don't show in taskbar
			ShowInTaskbar = ( null == owner );
			// This method hides the base method rather than overriding it, so only calls made
			// through a baseDialog reference with an owner argument change ShowInTaskbar.
			return base.ShowDialog( owner );
		}

		/// <summary>
		/// Trap the system close command to call the CancelButton's
		/// click event.
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc(ref Message m)
		{
			// See if we have a close button event
			if ( 0x112 == m.Msg && 0xF060 == ( ((int)m.WParam) & 0xfff0) )
			{
				// The low four bits of the system-command parameter are masked off before
				// comparing. Without a CancelButton the message goes to the base handler and the
				// form closes normally.
				if ( null != CancelButton )
				{
					// Always want the system to close this dialog
					CancelButton.PerformClick();
					return;
				}
			}
			// Pass along to base class
			base.WndProc( ref m );
		}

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
