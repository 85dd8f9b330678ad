/*
 * Lets the user choose an Access file, optionally turn on security options, connect to list its
 * tables, pick one table to preview, and import it through the MDBFileLoader that the constructor
 * stores in the base class's loader field. Choosing a file resets everything through
 * PostSelectFile. btnConnect_Click then fills the table combo, and SetNewTable with
 * FillPreviewControl loads the preview and commits TableName and FileName. Connected, TableName,
 * SystemDB and the preview's error text are shared state: handlers compare that text with resource
 * strings to tell which failure the loader's error callbacks recorded. Change handlers return
 * early while ResettingControls is held, so changes made by code do not re-trigger them. For
 * background imports, the settings round-trip through a formatter in one fixed field order.
 */
using System;
using System.Data;
using System.Reflection;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.ComponentModel;
using GALVETIX.Common;
using GALVETIX.Common.GUI;
using GALVETIX.Common.GUI.Controls;
using GALVETIX.Common.GUI.Dialogs;
using GALVETIX.Common.Logger.Logging;
using GALVETIX.Common.Utils;
using GALVETIX.Common.DataParser;
using GALVETIX.Common.Mapper;

#pragma warning disable 1591		// Disable missing XML comment warnings

namespace GALVETIX.Common.DataLoader
{
	/// <summary>
	/// Import control for the MS Access databases.
	/// </summary>
	public class pnlImportMSAccess : pnlImportFile
	{
		#region Local variables

		/// <summary>
		/// Database password. It reaches the loader only when both chkProtected and chkPassword are
		/// checked; otherwise null is passed.
		/// </summary>
		private System.Windows.Forms.TextBox txtPassword;
		private GALVETIX.Common.GUI.Controls.ctlFilePreview panelFilePreview;
		private GALVETIX.Common.GUI.Controls.baseButton btnConnect;
		/// <summary>
		/// Master switch for every security option: while it is unchecked, all credential arguments
		/// given to the loader are null, whatever the other check boxes say.
		/// </summary>
		private System.Windows.Forms.CheckBox chkProtected;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.Label lblUserPassword;
		private System.Windows.Forms.TextBox txtUserPassword;
		private System.Windows.Forms.CheckBox chkWorkgroup;
		protected GALVETIX.Common.GUI.Controls.baseButton btnBrowseForSystemDB;
		/// <summary>
		/// Read-only display of SystemDB. When no workgroup file is chosen it shows the designer's
		/// placeholder text, so its Text is not always a file path.
		/// </summary>
		private System.Windows.Forms.TextBox txtWorkgroup;
		private System.Windows.Forms.CheckBox chkPassword;
		private System.Windows.Forms.CheckBox chkLogin;
		private System.Windows.Forms.GroupBox grpSecurity;
		private System.Windows.Forms.Label lblTable;
		/// <summary>
		/// Sorted list of table names filled on connect. Its Text can differ from the committed
		/// TableName until SetNewTable loads the table successfully.
		/// </summary>
		private GALVETIX.Common.GUI.Controls.baseComboBoxWithEditableValue cmbTable;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		// Connected flag
		private bool _connected = false;

		// Selected table
		private string _tableName = String.Empty;

		// Selected system DB
		private string _systemDB = String.Empty;

		// Flag if panel was initialized
		private bool _panelInitialized = false;
		#endregion

		#region Constructor and destructor

		/// <summary>
		/// Constructor
		/// </summary>
		public pnlImportMSAccess()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The base class should be aware of the import class
			_dataLoader = new MDBFileLoader();

			// Setup file preview panel
			panelFilePreview.PreviewLabel = GlobalFunctions.AssemblyResourceManager.GetString("labelPreviewTable");
			// PreviewErrorText is rewritten by many handlers and compared against specific
			// resource strings elsewhere, so it also serves as a status marker for connection and
			// table state.
			panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoFile");

			// Setup combo box with editable value
			cmbTable.EscapeKey += new EventHandler(cmbTable_EscapeKey);

			// Setup controls
			EnableControls();
		}

		#endregion

		#region Public properties

		/// <summary>
		/// File filter.
		/// </summary>
		protected override string Filter { get { return GlobalFunctions.AssemblyResourceManager.GetString("filterMdbFiles"); } }

		/// <summary>
		/// Data source name.
		/// </summary>
		public override string SourceName { get { return GlobalFunctions.AssemblyResourceManager.GetString("sourceMSAccessDatabase"); } }

		/// <summary>
		/// Data source icon. 
		/// </summary>
		public override Image DataImage { get { return new Bitmap(this.GetType().Assembly.GetManifestResourceStream(Constants.cszAccessIcon)); } }

		/// <summary>
		/// Control with file preview representation.
		/// </summary>
		/// <remarks>
		/// The file preview clone should be capable of displaying first columns and rows of read file.
		/// If this control cannot display such information <c>null</c> should be returned.
		/// The control also should not be a child of another control.
		/// </remarks>
		public override ctlFilePreview PreviewCtrlClone
		{
			get
			{
				// The clone receives the loader's most recently loaded Data, or null when there is
				// no loader.
				ctlFilePreview ctrl = (ctlFilePreview)panelFilePreview.Clone();
				ctrl.Data = (DataLoader == null) ? null : DataLoader.Data;
				return ctrl;
			}
		}
		#endregion

		#region Protected properties

		/// <summary>
		/// Connection flag.
		/// </summary>
		private bool Connected
		{
			get { return _connected; }
			set { _connected = value; }
		}

		/// <summary>
		/// User selected table.
		/// </summary>
		private string TableName
		{
			get { return _tableName; }
			set { _tableName = value; }
		}

		/// <summary>
		/// User selected system DB.
		/// </summary>
		private string SystemDB
		{
			get { return _systemDB; }
			set
			{
				_systemDB = value;
				// An empty value shows the placeholder resource text while the field itself stays
				// empty. For example, after ResetControls the box shows the placeholder, and
				// SystemDB.Length is 0, which btnConnect_Click checks before connecting.
				txtWorkgroup.Text =			// UI: empty workgroup
					(value == String.Empty) ? (new System.Resources.ResourceManager(typeof(pnlImportMSAccess)).GetString("txtWorkgroup.Text")) : value;
			}
		}

		/// <summary>
		/// Flag if panel was initialized.
		/// </summary>
		private bool PanelInitialized
		{
			get { return _panelInitialized; }
			set { _panelInitialized = value; }
		}

		/// <summary>
		/// Name of the loaded data.
		/// </summary>
		/// <remarks>
		/// Name will be used as a source name and distinguish individual files of same type (e.g. tables from the same database).
		/// </remarks>
		public override string DataName { get { return String.Format(GlobalFunctions.AssemblyResourceManager.GetString("nameMSAccessTable"), base.DataName, TableName); } }

		/// <summary>
		/// Flag showing if choosing data from file is enabled.
		/// </summary>
		public override bool LoadEnabled { get { return Allowed && DataLoader.IsDatabaseEnabled(); } }

		#endregion

		#region Clean up

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(pnlImportMSAccess));
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.panelFilePreview = new GALVETIX.Common.GUI.Controls.ctlFilePreview();
			this.lblTable = new System.Windows.Forms.Label();
			this.cmbTable = new GALVETIX.Common.GUI.Controls.baseComboBoxWithEditableValue();
			this.btnConnect = new GALVETIX.Common.GUI.Controls.baseButton();
			this.chkProtected = new System.Windows.Forms.CheckBox();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.lblUserPassword = new System.Windows.Forms.Label();
			this.txtUserPassword = new System.Windows.Forms.TextBox();
			this.grpSecurity = new System.Windows.Forms.GroupBox();
			this.txtWorkgroup = new System.Windows.Forms.TextBox();
			this.chkWorkgroup = new System.Windows.Forms.CheckBox();
			this.btnBrowseForSystemDB = new GALVETIX.Common.GUI.Controls.baseButton();
			this.chkPassword = new System.Windows.Forms.CheckBox();
			this.chkLogin = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// btnBrowseForFile
			// 
			this.btnBrowseForFile.Name = "btnBrowseForFile";
			// 
			// txtFilePath
			// 
			this.txtFilePath.Name = "txtFilePath";
			// 
			// lblPath
			// 
			this.lblPath.Name = "lblPath";
			// 
			// txtPassword
			// 
			this.txtPassword.AccessibleDescription = resources.GetString("txtPassword.AccessibleDescription");
			this.txtPassword.AccessibleName = resources.GetString("txtPassword.AccessibleName");
			this.txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtPassword.Anchor")));
			this.txtPassword.AutoSize = ((bool)(resources.GetObject("txtPassword.AutoSize")));
			this.txtPassword.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtPassword.BackgroundImage")));
			this.txtPassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtPassword.Dock")));
			this.txtPassword.Enabled = ((bool)(resources.GetObject("txtPassword.Enabled")));
			this.txtPassword.Font = ((System.Drawing.Font)(resources.GetObject("txtPassword.Font")));
			this.txtPassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtPassword.ImeMode")));
			this.txtPassword.Location = ((System.Drawing.Point)(resources.GetObject("txtPassword.Location")));
			this.txtPassword.MaxLength = ((int)(resources.GetObject("txtPassword.MaxLength")));
			this.txtPassword.Multiline = ((bool)(resources.GetObject("txtPassword.Multiline")));
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = ((char)(resources.GetObject("txtPassword.PasswordChar")));
			this.txtPassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtPassword.RightToLeft")));
			this.txtPassword.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtPassword.ScrollBars")));
			this.txtPassword.Size = ((System.Drawing.Size)(resources.GetObject("txtPassword.Size")));
			this.txtPassword.TabIndex = ((int)(resources.GetObject("txtPassword.TabIndex")));
			this.txtPassword.Text = resources.GetString("txtPassword.Text");
			this.txtPassword.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtPassword.TextAlign")));
			this.txtPassword.Visible = ((bool)(resources.GetObject("txtPassword.Visible")));
			this.txtPassword.WordWrap = ((bool)(resources.GetObject("txtPassword.WordWrap")));
			this.txtPassword.TextChanged += new System.EventHandler(this.Option_TextChanged);
			// 
			// panelFilePreview
			// 
			this.panelFilePreview.AccessibleDescription = resources.GetString("panelFilePreview.AccessibleDescription");
			this.panelFilePreview.AccessibleName = resources.GetString("panelFilePreview.AccessibleName");
			this.panelFilePreview.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelFilePreview.Anchor")));
			this.panelFilePreview.AutoScroll = ((bool)(resources.GetObject("panelFilePreview.AutoScroll")));
			this.panelFilePreview.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelFilePreview.AutoScrollMargin")));
			this.panelFilePreview.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelFilePreview.AutoScrollMinSize")));
			this.panelFilePreview.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelFilePreview.BackgroundImage")));
			this.panelFilePreview.Cols = 0;
			this.panelFilePreview.Data = null;
			this.panelFilePreview.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelFilePreview.Dock")));
			this.panelFilePreview.Enabled = ((bool)(resources.GetObject("panelFilePreview.Enabled")));
			this.panelFilePreview.FileStatus = GALVETIX.Common.GUI.Controls.ctlFilePreview.FileStatusEnum.StatusError;
			this.panelFilePreview.Font = ((System.Drawing.Font)(resources.GetObject("panelFilePreview.Font")));
			this.panelFilePreview.HiddenColumnsProperty = "";
			this.panelFilePreview.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelFilePreview.ImeMode")));
			this.panelFilePreview.Location = ((System.Drawing.Point)(resources.GetObject("panelFilePreview.Location")));
			this.panelFilePreview.Name = "panelFilePreview";
			this.panelFilePreview.ParseMap = null;
			this.panelFilePreview.PreviewErrorText = "";
			this.panelFilePreview.PreviewLabel = "File Pre&view:";
			this.panelFilePreview.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelFilePreview.RightToLeft")));
			this.panelFilePreview.Rows = 0;
			this.panelFilePreview.SelectedField = -1;
			this.panelFilePreview.ShowRuler = false;
			this.panelFilePreview.Size = ((System.Drawing.Size)(resources.GetObject("panelFilePreview.Size")));
			this.panelFilePreview.SkipLines = 0;
			this.panelFilePreview.TabIndex = ((int)(resources.GetObject("panelFilePreview.TabIndex")));
			this.panelFilePreview.UseHeader = false;
			this.panelFilePreview.Visible = ((bool)(resources.GetObject("panelFilePreview.Visible")));
			// 
			// lblTable
			// 
			this.lblTable.AccessibleDescription = resources.GetString("lblTable.AccessibleDescription");
			this.lblTable.AccessibleName = resources.GetString("lblTable.AccessibleName");
			this.lblTable.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTable.Anchor")));
			this.lblTable.AutoSize = ((bool)(resources.GetObject("lblTable.AutoSize")));
			this.lblTable.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTable.Dock")));
			this.lblTable.Enabled = ((bool)(resources.GetObject("lblTable.Enabled")));
			this.lblTable.Font = ((System.Drawing.Font)(resources.GetObject("lblTable.Font")));
			this.lblTable.Image = ((System.Drawing.Image)(resources.GetObject("lblTable.Image")));
			this.lblTable.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTable.ImageAlign")));
			this.lblTable.ImageIndex = ((int)(resources.GetObject("lblTable.ImageIndex")));
			this.lblTable.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTable.ImeMode")));
			this.lblTable.Location = ((System.Drawing.Point)(resources.GetObject("lblTable.Location")));
			this.lblTable.Name = "lblTable";
			this.lblTable.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTable.RightToLeft")));
			this.lblTable.Size = ((System.Drawing.Size)(resources.GetObject("lblTable.Size")));
			this.lblTable.TabIndex = ((int)(resources.GetObject("lblTable.TabIndex")));
			this.lblTable.Text = resources.GetString("lblTable.Text");
			this.lblTable.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTable.TextAlign")));
			this.lblTable.Visible = ((bool)(resources.GetObject("lblTable.Visible")));
			// 
			// cmbTable
			// 
			this.cmbTable.AccessibleDescription = resources.GetString("cmbTable.AccessibleDescription");
			this.cmbTable.AccessibleName = resources.GetString("cmbTable.AccessibleName");
			this.cmbTable.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbTable.Anchor")));
			this.cmbTable.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbTable.BackgroundImage")));
			this.cmbTable.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbTable.Dock")));
			this.cmbTable.Enabled = ((bool)(resources.GetObject("cmbTable.Enabled")));
			this.cmbTable.Font = ((System.Drawing.Font)(resources.GetObject("cmbTable.Font")));
			this.cmbTable.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbTable.ImeMode")));
			this.cmbTable.IntegralHeight = ((bool)(resources.GetObject("cmbTable.IntegralHeight")));
			this.cmbTable.ItemHeight = ((int)(resources.GetObject("cmbTable.ItemHeight")));
			this.cmbTable.Location = ((System.Drawing.Point)(resources.GetObject("cmbTable.Location")));
			this.cmbTable.MaxDropDownItems = ((int)(resources.GetObject("cmbTable.MaxDropDownItems")));
			this.cmbTable.MaxLength = ((int)(resources.GetObject("cmbTable.MaxLength")));
			this.cmbTable.Name = "cmbTable";
			this.cmbTable.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbTable.RightToLeft")));
			this.cmbTable.Size = ((System.Drawing.Size)(resources.GetObject("cmbTable.Size")));
			this.cmbTable.Sorted = true;
			this.cmbTable.TabIndex = ((int)(resources.GetObject("cmbTable.TabIndex")));
			this.cmbTable.Text = resources.GetString("cmbTable.Text");
			this.cmbTable.Visible = ((bool)(resources.GetObject("cmbTable.Visible")));
			this.cmbTable.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbTable_KeyPress);
			this.cmbTable.Validating += new System.ComponentModel.CancelEventHandler(this.cmbTable_Validating);
			this.cmbTable.PostponedSelectedIndexChanged += new System.EventHandler(this.cmbTable_PostponedSelectedIndexChanged);
			// 
			// btnConnect
			// 
			this.btnConnect.AccessibleDescription = resources.GetString("btnConnect.AccessibleDescription");
			this.btnConnect.AccessibleName = resources.GetString("btnConnect.AccessibleName");
			this.btnConnect.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnConnect.Anchor")));
			this.btnConnect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnConnect.BackgroundImage")));
			this.btnConnect.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnConnect.Dock")));
			this.btnConnect.Enabled = ((bool)(resources.GetObject("btnConnect.Enabled")));
			this.btnConnect.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnConnect.FlatStyle")));
			this.btnConnect.Font = ((System.Drawing.Font)(resources.GetObject("btnConnect.Font")));
			this.btnConnect.Image = ((System.Drawing.Image)(resources.GetObject("btnConnect.Image")));
			this.btnConnect.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnConnect.ImageAlign")));
			this.btnConnect.ImageIndex = ((int)(resources.GetObject("btnConnect.ImageIndex")));
			this.btnConnect.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnConnect.ImeMode")));
			this.btnConnect.Location = ((System.Drawing.Point)(resources.GetObject("btnConnect.Location")));
			this.btnConnect.Name = "btnConnect";
			this.btnConnect.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnConnect.RightToLeft")));
			this.btnConnect.Size = ((System.Drawing.Size)(resources.GetObject("btnConnect.Size")));
			this.btnConnect.TabIndex = ((int)(resources.GetObject("btnConnect.TabIndex")));
			this.btnConnect.Text = resources.GetString("btnConnect.Text");
			this.btnConnect.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnConnect.TextAlign")));
			this.btnConnect.Visible = ((bool)(resources.GetObject("btnConnect.Visible")));
			this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
			// 
			// chkProtected
			// 
			this.chkProtected.AccessibleDescription = resources.GetString("chkProtected.AccessibleDescription");
			this.chkProtected.AccessibleName = resources.GetString("chkProtected.AccessibleName");
			this.chkProtected.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkProtected.Anchor")));
			this.chkProtected.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkProtected.Appearance")));
			this.chkProtected.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkProtected.BackgroundImage")));
			this.chkProtected.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkProtected.CheckAlign")));
			this.chkProtected.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkProtected.Dock")));
			this.chkProtected.Enabled = ((bool)(resources.GetObject("chkProtected.Enabled")));
			this.chkProtected.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkProtected.FlatStyle")));
			this.chkProtected.Font = ((System.Drawing.Font)(resources.GetObject("chkProtected.Font")));
			this.chkProtected.Image = ((System.Drawing.Image)(resources.GetObject("chkProtected.Image")));
			this.chkProtected.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkProtected.ImageAlign")));
			this.chkProtected.ImageIndex = ((int)(resources.GetObject("chkProtected.ImageIndex")));
			this.chkProtected.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkProtected.ImeMode")));
			this.chkProtected.Location = ((System.Drawing.Point)(resources.GetObject("chkProtected.Location")));
			this.chkProtected.Name = "chkProtected";
			this.chkProtected.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkProtected.RightToLeft")));
			this.chkProtected.Size = ((System.Drawing.Size)(resources.GetObject("chkProtected.Size")));
			this.chkProtected.TabIndex = ((int)(resources.GetObject("chkProtected.TabIndex")));
			this.chkProtected.Text = resources.GetString("chkProtected.Text");
			this.chkProtected.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkProtected.TextAlign")));
			this.chkProtected.Visible = ((bool)(resources.GetObject("chkProtected.Visible")));
			this.chkProtected.CheckedChanged += new System.EventHandler(this.chkProtected_CheckedChanged);
			// 
			// txtUser
			// 
			this.txtUser.AccessibleDescription = resources.GetString("txtUser.AccessibleDescription");
			this.txtUser.AccessibleName = resources.GetString("txtUser.AccessibleName");
			this.txtUser.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtUser.Anchor")));
			this.txtUser.AutoSize = ((bool)(resources.GetObject("txtUser.AutoSize")));
			this.txtUser.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtUser.BackgroundImage")));
			this.txtUser.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtUser.Dock")));
			this.txtUser.Enabled = ((bool)(resources.GetObject("txtUser.Enabled")));
			this.txtUser.Font = ((System.Drawing.Font)(resources.GetObject("txtUser.Font")));
			this.txtUser.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtUser.ImeMode")));
			this.txtUser.Location = ((System.Drawing.Point)(resources.GetObject("txtUser.Location")));
			this.txtUser.MaxLength = ((int)(resources.GetObject("txtUser.MaxLength")));
			this.txtUser.Multiline = ((bool)(resources.GetObject("txtUser.Multiline")));
			this.txtUser.Name = "txtUser";
			this.txtUser.PasswordChar = ((char)(resources.GetObject("txtUser.PasswordChar")));
			this.txtUser.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtUser.RightToLeft")));
			this.txtUser.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtUser.ScrollBars")));
			this.txtUser.Size = ((System.Drawing.Size)(resources.GetObject("txtUser.Size")));
			this.txtUser.TabIndex = ((int)(resources.GetObject("txtUser.TabIndex")));
			this.txtUser.Text = resources.GetString("txtUser.Text");
			this.txtUser.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtUser.TextAlign")));
			this.txtUser.Visible = ((bool)(resources.GetObject("txtUser.Visible")));
			this.txtUser.WordWrap = ((bool)(resources.GetObject("txtUser.WordWrap")));
			this.txtUser.TextChanged += new System.EventHandler(this.Option_TextChanged);
			// 
			// lblUserPassword
			// 
			this.lblUserPassword.AccessibleDescription = resources.GetString("lblUserPassword.AccessibleDescription");
			this.lblUserPassword.AccessibleName = resources.GetString("lblUserPassword.AccessibleName");
			this.lblUserPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblUserPassword.Anchor")));
			this.lblUserPassword.AutoSize = ((bool)(resources.GetObject("lblUserPassword.AutoSize")));
			this.lblUserPassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblUserPassword.Dock")));
			this.lblUserPassword.Enabled = ((bool)(resources.GetObject("lblUserPassword.Enabled")));
			this.lblUserPassword.Font = ((System.Drawing.Font)(resources.GetObject("lblUserPassword.Font")));
			this.lblUserPassword.Image = ((System.Drawing.Image)(resources.GetObject("lblUserPassword.Image")));
			this.lblUserPassword.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblUserPassword.ImageAlign")));
			this.lblUserPassword.ImageIndex = ((int)(resources.GetObject("lblUserPassword.ImageIndex")));
			this.lblUserPassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblUserPassword.ImeMode")));
			this.lblUserPassword.Location = ((System.Drawing.Point)(resources.GetObject("lblUserPassword.Location")));
			this.lblUserPassword.Name = "lblUserPassword";
			this.lblUserPassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblUserPassword.RightToLeft")));
			this.lblUserPassword.Size = ((System.Drawing.Size)(resources.GetObject("lblUserPassword.Size")));
			this.lblUserPassword.TabIndex = ((int)(resources.GetObject("lblUserPassword.TabIndex")));
			this.lblUserPassword.Text = resources.GetString("lblUserPassword.Text");
			this.lblUserPassword.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblUserPassword.TextAlign")));
			this.lblUserPassword.Visible = ((bool)(resources.GetObject("lblUserPassword.Visible")));
			// 
			// txtUserPassword
			// 
			this.txtUserPassword.AccessibleDescription = resources.GetString("txtUserPassword.AccessibleDescription");
			this.txtUserPassword.AccessibleName = resources.GetString("txtUserPassword.AccessibleName");
			this.txtUserPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtUserPassword.Anchor")));
			this.txtUserPassword.AutoSize = ((bool)(resources.GetObject("txtUserPassword.AutoSize")));
			this.txtUserPassword.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtUserPassword.BackgroundImage")));
			this.txtUserPassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtUserPassword.Dock")));
			this.txtUserPassword.Enabled = ((bool)(resources.GetObject("txtUserPassword.Enabled")));
			this.txtUserPassword.Font = ((System.Drawing.Font)(resources.GetObject("txtUserPassword.Font")));
			this.txtUserPassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtUserPassword.ImeMode")));
			this.txtUserPassword.Location = ((System.Drawing.Point)(resources.GetObject("txtUserPassword.Location")));
			this.txtUserPassword.MaxLength = ((int)(resources.GetObject("txtUserPassword.MaxLength")));
			this.txtUserPassword.Multiline = ((bool)(resources.GetObject("txtUserPassword.Multiline")));
			this.txtUserPassword.Name = "txtUserPassword";
			this.txtUserPassword.PasswordChar = ((char)(resources.GetObject("txtUserPassword.PasswordChar")));
			this.txtUserPassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtUserPassword.RightToLeft")));
			this.txtUserPassword.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtUserPassword.ScrollBars")));
			this.txtUserPassword.Size = ((System.Drawing.Size)(resources.GetObject("txtUserPassword.Size")));
			this.txtUserPassword.TabIndex = ((int)(resources.GetObject("txtUserPassword.TabIndex")));
			this.txtUserPassword.Text = resources.GetString("txtUserPassword.Text");
			this.txtUserPassword.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtUserPassword.TextAlign")));
			this.txtUserPassword.Visible = ((bool)(resources.GetObject("txtUserPassword.Visible")));
			this.txtUserPassword.WordWrap = ((bool)(resources.GetObject("txtUserPassword.WordWrap")));
			this.txtUserPassword.TextChanged += new System.EventHandler(this.Option_TextChanged);
			// 
			// grpSecurity
			// 
			this.grpSecurity.AccessibleDescription = resources.GetString("grpSecurity.AccessibleDescription");
			this.grpSecurity.AccessibleName = resources.GetString("grpSecurity.AccessibleName");
			this.grpSecurity.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpSecurity.Anchor")));
			this.grpSecurity.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpSecurity.BackgroundImage")));
			this.grpSecurity.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpSecurity.Dock")));
			this.grpSecurity.Enabled = ((bool)(resources.GetObject("grpSecurity.Enabled")));
			this.grpSecurity.Font = ((System.Drawing.Font)(resources.GetObject("grpSecurity.Font")));
			this.grpSecurity.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpSecurity.ImeMode")));
			this.grpSecurity.Location = ((System.Drawing.Point)(resources.GetObject("grpSecurity.Location")));
			this.grpSecurity.Name = "grpSecurity";
			this.grpSecurity.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpSecurity.RightToLeft")));
			this.grpSecurity.Size = ((System.Drawing.Size)(resources.GetObject("grpSecurity.Size")));
			this.grpSecurity.TabIndex = ((int)(resources.GetObject("grpSecurity.TabIndex")));
			this.grpSecurity.TabStop = false;
			this.grpSecurity.Text = resources.GetString("grpSecurity.Text");
			this.grpSecurity.Visible = ((bool)(resources.GetObject("grpSecurity.Visible")));
			// 
			// txtWorkgroup
			// 
			this.txtWorkgroup.AccessibleDescription = resources.GetString("txtWorkgroup.AccessibleDescription");
			this.txtWorkgroup.AccessibleName = resources.GetString("txtWorkgroup.AccessibleName");
			this.txtWorkgroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtWorkgroup.Anchor")));
			this.txtWorkgroup.AutoSize = ((bool)(resources.GetObject("txtWorkgroup.AutoSize")));
			this.txtWorkgroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtWorkgroup.BackgroundImage")));
			this.txtWorkgroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtWorkgroup.Dock")));
			this.txtWorkgroup.Enabled = ((bool)(resources.GetObject("txtWorkgroup.Enabled")));
			this.txtWorkgroup.Font = ((System.Drawing.Font)(resources.GetObject("txtWorkgroup.Font")));
			this.txtWorkgroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtWorkgroup.ImeMode")));
			this.txtWorkgroup.Location = ((System.Drawing.Point)(resources.GetObject("txtWorkgroup.Location")));
			this.txtWorkgroup.MaxLength = ((int)(resources.GetObject("txtWorkgroup.MaxLength")));
			this.txtWorkgroup.Multiline = ((bool)(resources.GetObject("txtWorkgroup.Multiline")));
			this.txtWorkgroup.Name = "txtWorkgroup";
			this.txtWorkgroup.PasswordChar = ((char)(resources.GetObject("txtWorkgroup.PasswordChar")));
			this.txtWorkgroup.ReadOnly = true;
			this.txtWorkgroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtWorkgroup.RightToLeft")));
			this.txtWorkgroup.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtWorkgroup.ScrollBars")));
			this.txtWorkgroup.Size = ((System.Drawing.Size)(resources.GetObject("txtWorkgroup.Size")));
			this.txtWorkgroup.TabIndex = ((int)(resources.GetObject("txtWorkgroup.TabIndex")));
			this.txtWorkgroup.Text = resources.GetString("txtWorkgroup.Text");
			this.txtWorkgroup.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtWorkgroup.TextAlign")));
			this.txtWorkgroup.Visible = ((bool)(resources.GetObject("txtWorkgroup.Visible")));
			this.txtWorkgroup.WordWrap = ((bool)(resources.GetObject("txtWorkgroup.WordWrap")));
			// 
			// chkWorkgroup
			// 
			this.chkWorkgroup.AccessibleDescription = resources.GetString("chkWorkgroup.AccessibleDescription");
			this.chkWorkgroup.AccessibleName = resources.GetString("chkWorkgroup.AccessibleName");
			this.chkWorkgroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkWorkgroup.Anchor")));
			this.chkWorkgroup.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkWorkgroup.Appearance")));
			this.chkWorkgroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkWorkgroup.BackgroundImage")));
			this.chkWorkgroup.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkWorkgroup.CheckAlign")));
			this.chkWorkgroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkWorkgroup.Dock")));
			this.chkWorkgroup.Enabled = ((bool)(resources.GetObject("chkWorkgroup.Enabled")));
			this.chkWorkgroup.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkWorkgroup.FlatStyle")));
			this.chkWorkgroup.Font = ((System.Drawing.Font)(resources.GetObject("chkWorkgroup.Font")));
			this.chkWorkgroup.Image = ((System.Drawing.Image)(resources.GetObject("chkWorkgroup.Image")));
			this.chkWorkgroup.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkWorkgroup.ImageAlign")));
			this.chkWorkgroup.ImageIndex = ((int)(resources.GetObject("chkWorkgroup.ImageIndex")));
			this.chkWorkgroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkWorkgroup.ImeMode")));
			this.chkWorkgroup.Location = ((System.Drawing.Point)(resources.GetObject("chkWorkgroup.Location")));
			this.chkWorkgroup.Name = "chkWorkgroup";
			this.chkWorkgroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkWorkgroup.RightToLeft")));
			this.chkWorkgroup.Size = ((System.Drawing.Size)(resources.GetObject("chkWorkgroup.Size")));
			this.chkWorkgroup.TabIndex = ((int)(resources.GetObject("chkWorkgroup.TabIndex")));
			this.chkWorkgroup.Text = resources.GetString("chkWorkgroup.Text");
			this.chkWorkgroup.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkWorkgroup.TextAlign")));
			this.chkWorkgroup.Visible = ((bool)(resources.GetObject("chkWorkgroup.Visible")));
			this.chkWorkgroup.CheckedChanged += new System.EventHandler(this.chkWorkgroup_CheckedChanged);
			// 
			// btnBrowseForSystemDB
			// 
			this.btnBrowseForSystemDB.AccessibleDescription = resources.GetString("btnBrowseForSystemDB.AccessibleDescription");
			this.btnBrowseForSystemDB.AccessibleName = resources.GetString("btnBrowseForSystemDB.AccessibleName");
			this.btnBrowseForSystemDB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnBrowseForSystemDB.Anchor")));
			this.btnBrowseForSystemDB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnBrowseForSystemDB.BackgroundImage")));
			this.btnBrowseForSystemDB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnBrowseForSystemDB.Dock")));
			this.btnBrowseForSystemDB.Enabled = ((bool)(resources.GetObject("btnBrowseForSystemDB.Enabled")));
			this.btnBrowseForSystemDB.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnBrowseForSystemDB.FlatStyle")));
			this.btnBrowseForSystemDB.Font = ((System.Drawing.Font)(resources.GetObject("btnBrowseForSystemDB.Font")));
			this.btnBrowseForSystemDB.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowseForSystemDB.Image")));
			this.btnBrowseForSystemDB.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnBrowseForSystemDB.ImageAlign")));
			this.btnBrowseForSystemDB.ImageIndex = ((int)(resources.GetObject("btnBrowseForSystemDB.ImageIndex")));
			this.btnBrowseForSystemDB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnBrowseForSystemDB.ImeMode")));
			this.btnBrowseForSystemDB.Location = ((System.Drawing.Point)(resources.GetObject("btnBrowseForSystemDB.Location")));
			this.btnBrowseForSystemDB.Name = "btnBrowseForSystemDB";
			this.btnBrowseForSystemDB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnBrowseForSystemDB.RightToLeft")));
			this.btnBrowseForSystemDB.Size = ((System.Drawing.Size)(resources.GetObject("btnBrowseForSystemDB.Size")));
			this.btnBrowseForSystemDB.TabIndex = ((int)(resources.GetObject("btnBrowseForSystemDB.TabIndex")));
			this.btnBrowseForSystemDB.Text = resources.GetString("btnBrowseForSystemDB.Text");
			this.btnBrowseForSystemDB.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnBrowseForSystemDB.TextAlign")));
			this.btnBrowseForSystemDB.Visible = ((bool)(resources.GetObject("btnBrowseForSystemDB.Visible")));
			this.btnBrowseForSystemDB.Click += new System.EventHandler(this.btnBrowseForSystemDB_Click);
			// 
			// chkPassword
			// 
			this.chkPassword.AccessibleDescription = resources.GetString("chkPassword.AccessibleDescription");
			this.chkPassword.AccessibleName = resources.GetString("chkPassword.AccessibleName");
			this.chkPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkPassword.Anchor")));
			this.chkPassword.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkPassword.Appearance")));
			this.chkPassword.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkPassword.BackgroundImage")));
			this.chkPassword.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkPassword.CheckAlign")));
			this.chkPassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkPassword.Dock")));
			this.chkPassword.Enabled = ((bool)(resources.GetObject("chkPassword.Enabled")));
			this.chkPassword.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkPassword.FlatStyle")));
			this.chkPassword.Font = ((System.Drawing.Font)(resources.GetObject("chkPassword.Font")));
			this.chkPassword.Image = ((System.Drawing.Image)(resources.GetObject("chkPassword.Image")));
			this.chkPassword.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkPassword.ImageAlign")));
			this.chkPassword.ImageIndex = ((int)(resources.GetObject("chkPassword.ImageIndex")));
			this.chkPassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkPassword.ImeMode")));
			this.chkPassword.Location = ((System.Drawing.Point)(resources.GetObject("chkPassword.Location")));
			this.chkPassword.Name = "chkPassword";
			this.chkPassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkPassword.RightToLeft")));
			this.chkPassword.Size = ((System.Drawing.Size)(resources.GetObject("chkPassword.Size")));
			this.chkPassword.TabIndex = ((int)(resources.GetObject("chkPassword.TabIndex")));
			this.chkPassword.Text = resources.GetString("chkPassword.Text");
			this.chkPassword.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkPassword.TextAlign")));
			this.chkPassword.Visible = ((bool)(resources.GetObject("chkPassword.Visible")));
			this.chkPassword.CheckedChanged += new System.EventHandler(this.chkPassword_CheckedChanged);
			// 
			// chkLogin
			// 
			this.chkLogin.AccessibleDescription = resources.GetString("chkLogin.AccessibleDescription");
			this.chkLogin.AccessibleName = resources.GetString("chkLogin.AccessibleName");
			this.chkLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkLogin.Anchor")));
			this.chkLogin.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkLogin.Appearance")));
			this.chkLogin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkLogin.BackgroundImage")));
			this.chkLogin.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkLogin.CheckAlign")));
			this.chkLogin.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkLogin.Dock")));
			this.chkLogin.Enabled = ((bool)(resources.GetObject("chkLogin.Enabled")));
			this.chkLogin.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkLogin.FlatStyle")));
			this.chkLogin.Font = ((System.Drawing.Font)(resources.GetObject("chkLogin.Font")));
			this.chkLogin.Image = ((System.Drawing.Image)(resources.GetObject("chkLogin.Image")));
			this.chkLogin.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkLogin.ImageAlign")));
			this.chkLogin.ImageIndex = ((int)(resources.GetObject("chkLogin.ImageIndex")));
			this.chkLogin.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkLogin.ImeMode")));
			this.chkLogin.Location = ((System.Drawing.Point)(resources.GetObject("chkLogin.Location")));
			this.chkLogin.Name = "chkLogin";
			this.chkLogin.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkLogin.RightToLeft")));
			this.chkLogin.Size = ((System.Drawing.Size)(resources.GetObject("chkLogin.Size")));
			this.chkLogin.TabIndex = ((int)(resources.GetObject("chkLogin.TabIndex")));
			this.chkLogin.Text = resources.GetString("chkLogin.Text");
			this.chkLogin.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkLogin.TextAlign")));
			this.chkLogin.Visible = ((bool)(resources.GetObject("chkLogin.Visible")));
			this.chkLogin.CheckedChanged += new System.EventHandler(this.chkLogin_CheckedChanged);
			// 
			// pnlImportMSAccess
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.txtUser);
			this.Controls.Add(this.txtUserPassword);
			this.Controls.Add(this.lblUserPassword);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.chkProtected);
			this.Controls.Add(this.chkLogin);
			this.Controls.Add(this.chkPassword);
			this.Controls.Add(this.btnBrowseForSystemDB);
			this.Controls.Add(this.chkWorkgroup);
			this.Controls.Add(this.txtWorkgroup);
			this.Controls.Add(this.grpSecurity);
			this.Controls.Add(this.btnConnect);
			this.Controls.Add(this.cmbTable);
			this.Controls.Add(this.lblTable);
			this.Controls.Add(this.panelFilePreview);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "pnlImportMSAccess";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.VisibleChanged += new System.EventHandler(this.pnlImportMSAccess_VisibleChanged);
			this.Controls.SetChildIndex(this.panelFilePreview, 0);
			this.Controls.SetChildIndex(this.lblTable, 0);
			this.Controls.SetChildIndex(this.cmbTable, 0);
			this.Controls.SetChildIndex(this.btnConnect, 0);
			this.Controls.SetChildIndex(this.grpSecurity, 0);
			this.Controls.SetChildIndex(this.txtWorkgroup, 0);
			this.Controls.SetChildIndex(this.chkWorkgroup, 0);
			this.Controls.SetChildIndex(this.btnBrowseForSystemDB, 0);
			this.Controls.SetChildIndex(this.chkPassword, 0);
			this.Controls.SetChildIndex(this.chkLogin, 0);
			this.Controls.SetChildIndex(this.lblPath, 0);
			this.Controls.SetChildIndex(this.txtFilePath, 0);
			this.Controls.SetChildIndex(this.btnBrowseForFile, 0);
			this.Controls.SetChildIndex(this.chkProtected, 0);
			this.Controls.SetChildIndex(this.txtPassword, 0);
			this.Controls.SetChildIndex(this.lblUserPassword, 0);
			this.Controls.SetChildIndex(this.txtUserPassword, 0);
			this.Controls.SetChildIndex(this.txtUser, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region Overrides

		/// <summary>
		/// This is used to log file before import.
		/// </summary>
		public override void LogBeginImport() { LoggerWrapper.LogScarce(pnlImportBase.Logger, LOGMESSAGE.IMPORTING_MDB_FILE, TableName, FilePath); }

		/// <summary>
		/// This is used to log file after import.
		/// </summary>
		/// <param name="bSuccess">Flag - "true" if file was successfully imported, "false" - otherwise</param>
		public override void LogEndImport(bool bSuccess)
		{
			// The success flag only chooses between the end and error messages; both carry the
			// committed table name and the file path.
			LoggerWrapper.LogScarce(pnlImportBase.Logger,
				bSuccess ? LOGMESSAGE.MDB_SUCCESSFULLY_IMPORTED : LOGMESSAGE.MDB_IMPORT_CANCELLED,
				TableName, FilePath);
		}

		/// <summary>
		/// Checks if file is good for this control.
		/// </summary>
		/// <param name="fileName">File name</param>
		/// <returns>"true" if file has to be imported by this control, "false" otherwise</returns>
		/// <remarks>
		/// Control that fits file usually compares file extension. E.g. pnlImportCSV will
		/// claim as good for any file with extension "CSV". This function being called over
		/// and over by all import panels (it is a part of base class) to get a proper import panel.
		/// If there is ambiguity the first suitable panel is chosen.
		/// </remarks>
		public override bool IsGoodForFile(string fileName)
		{
			// Both sides are uppercased, so the match ignores case: "Sales.Mdb" gives ".MDB" and
			// matches, while "sales.accdb" gives ".ACCDB" and does not.
			return new FileInfo(fileName).Extension.ToUpper() == Constants.cszExtensionMDB.ToUpper();
		}

		/// <summary>
		/// Executes data parsing. Acts as a private function.
		/// </summary>
		public override bool ImportData()
		{
			try
			{
				// The credential rules here match those in btnConnect_Click and
				// FillPreviewControl. The password is sent only with chkProtected and chkPassword;
				// the user name and user password only with chkProtected and chkLogin; the
				// workgroup path only when chkWorkgroup is checked as well. Example: protected and
				// password checked, login unchecked gives (path, password, null, null, null,
				// table).
				return ((MDBFileLoader)DataLoader).ImportData(
					FilePath,
					chkProtected.Checked && chkPassword.Checked ? txtPassword.Text : null,
					chkProtected.Checked && chkLogin.Checked ? txtUser.Text : null,
					chkProtected.Checked && chkLogin.Checked ? txtUserPassword.Text : null,
					chkProtected.Checked && chkLogin.Checked && chkWorkgroup.Checked ? SystemDB : null,
					TableName);
			}
			catch (Exception e)		// Something wrong happened
			{
				// On failure the panel drops to the disconnected state, which clears the table
				// list. It marks the preview as a read error and flags the file button before
				// rethrowing to the caller.
				SetDisconnected();
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelErrorRead");
				Validator.SetError(btnBrowseForFile, GlobalFunctions.AssemblyResourceManager.GetString("errorReadFile"));
				throw e;				// Inform underlying mechanics
			}
		}

		/// <summary>
		/// Class specific actions after file had been selected.
		/// </summary>
		protected override void PostSelectFile()
		{
			// Disable all the dependent controls
			panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnection");
			// A new file invalidates everything tied to the old one. ResetControls clears the
			// errors, credentials and tables; SetDisconnected then refreshes enabled states, so
			// Connect is available only when FilePath is non-empty.
			ResetControls();
			SetDisconnected();
		}
		#endregion

		#region Inherited Methods

		/// <summary>
		/// Virtual function to validate data entered by the user.
		/// </summary>
		/// <returns><c>true</c> if data are valid, <c>false</c> otherwise.</returns>
		/// <remarks>
		/// Any import modules with elaborate settings mechanism should perform setting validation
		/// in this method and report any incorrectly set settings.
		/// </remarks>
		public override bool ValidateData()
		{
			// Checks run in a fixed order and stop at the first error, focusing the control that
			// owns it: file, workgroup file, connect button, table. Each error is whatever an
			// earlier handler left in Validator. After that, a preview not in StatusTableOk state is
			// classified by its error text; only the no-connection and no-table texts stop
			// validation here.
			if (!base.ValidateData()) return false;

			// Validate file
			string error = Validator.GetError(btnBrowseForFile);
			if (error.Length > 0)
			{
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_MDB_NOT_VALID);
				baseMessageBox.Show(ParentForm, error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				btnBrowseForFile.Focus();
				return false;
			}

			// Validate security database				
			error = Validator.GetError(btnBrowseForSystemDB);
			if (error.Length > 0)
			{
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_NO_SYSTEM_DB);
				baseMessageBox.Show(ParentForm, error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				btnBrowseForSystemDB.Focus();
				return false;
			}

			// Validate connect button
			error = Validator.GetError(btnConnect);
			if (error.Length > 0)
			{
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_NO_MDB_CONNECTION);
				baseMessageBox.Show(ParentForm, error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				btnConnect.Focus();
				return false;
			}

			// Validate table
			error = Validator.GetError(cmbTable);
			if (error.Length > 0)
			{
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_MDB_TABLE_NOT_VALID);
				baseMessageBox.Show(ParentForm, error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				cmbTable.Focus();
				cmbTable.SelectAll();
				return false;
			}

			// Validate preview
			if (panelFilePreview.FileStatus != ctlFilePreview.FileStatusEnum.StatusTableOk)
			{
				// Validate connection
				if (panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnection"))
				{
					// The returned message is stored on btnConnect, so a later ValidateData pass
					// also reports it through the connect-button check above.
					error = SetError(panelFilePreview, "errorNoConnection", null, true);
					LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_NO_MDB_CONNECTION);
					Validator.SetError(btnConnect, error);
					btnConnect.Focus();
					return false;
				}
				// Validate table
				else if (panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelNoTable"))
				{
					error = SetError(panelFilePreview, "errorNoTable", null, true);
					LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_NO_MDB_TABLE);
					Validator.SetError(cmbTable, error);
					cmbTable.Focus();
					cmbTable.SelectAll();
					return false;
				}
			}
			return true;
		}
		#endregion

		#region Event Handlers

		private void pnlImportMSAccess_VisibleChanged(object sender, EventArgs e)
		{
			// Runs only the first time the panel becomes visible, because PanelInitialized is set
			// right after posting. BeginInvoke queues PostVisibleChanged on the message loop, so
			// its license and database checks and message boxes run after the current visibility
			// change completes.
			if (Visible && !PanelInitialized)
			{
				BeginInvoke(new Utils.GUIUtil.NoParamMethod(this.PostVisibleChanged));
				PanelInitialized = true;
			}
		}

		private void chkProtected_CheckedChanged(object sender, EventArgs e)
		{
			// The check-box handlers share one pattern. They ignore changes made while
			// ResettingControls is held, log the new state, and then let SetControlsAfterEditing
			// clear stale errors and recompute which controls are enabled.
			if (ResettingControls.Value) return;
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.MDB_PROTECTION_CHANGED, LoggerWrapper.LogText(chkProtected.Checked ? LOGMESSAGE.ON : LOGMESSAGE.OFF));
			SetControlsAfterEditing();
		}

		private void chkPassword_CheckedChanged(object sender, EventArgs e)
		{
			if (ResettingControls.Value) return;
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.SECURITY_PASSWORD_CHANGED, LoggerWrapper.LogText(chkPassword.Checked ? LOGMESSAGE.ON : LOGMESSAGE.OFF));
			SetControlsAfterEditing();
		}

		private void chkLogin_CheckedChanged(object sender, EventArgs e)
		{
			if (ResettingControls.Value) return;
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.SECURITY_USER_CHANGED, LoggerWrapper.LogText(chkLogin.Checked ? LOGMESSAGE.ON : LOGMESSAGE.OFF));
			SetControlsAfterEditing();
		}

		private void chkWorkgroup_CheckedChanged(object sender, EventArgs e)
		{
			if (ResettingControls.Value) return;
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.MDB_WORKGROUP_CHANGED, LoggerWrapper.LogText(chkWorkgroup.Checked ? LOGMESSAGE.ON : LOGMESSAGE.OFF));
			SetControlsAfterEditing();
		}
		private void Option_TextChanged(object sender, EventArgs e)
		{
			// Credential edits invalidate earlier connect results just as check-box changes do,
			// but they are not logged.
			if (ResettingControls.Value) return;
			SetControlsAfterEditing();
		}

		/// <summary>
		/// Acts as a toggle. When disconnected, it loads the table list with the current
		/// credentials; when connected, it clears file and table errors, marks the preview as
		/// unconnected and disconnects. Either way, EnableControls at the end updates the button
		/// caption and which controls are enabled.
		/// </summary>
		private void btnConnect_Click(object sender, EventArgs e)
		{
			if (!Connected)		//disconnected, connect
			{
				// error goes to the file button and errorPreview to the Connect button. Both stay
				// empty on success, so the assignments after the try/catch clear earlier errors.
				string error = string.Empty, errorPreview = string.Empty;

				//for some weird reason if "Use system database" is checked then
				//system database has to be chosen, otherwise there is an exception
				if (chkWorkgroup.Enabled && chkWorkgroup.Checked && SystemDB.Length == 0)
				{
					// With the workgroup option enabled and checked but no file chosen, connecting
					// stops before the loader is called. The message is shown in the preview and
					// stored on the workgroup browse button, where ValidateData finds it.
					Validator.SetError(btnBrowseForSystemDB,
						SetError(panelFilePreview, "errorSystemDB", "panelEmptySystemDB", true));
					LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.SYSTEM_DB_IS_NOT_SELECTED);
					return;
				}
				// Clears any earlier missing-workgroup error once that requirement is met.
				Validator.SetError(btnBrowseForSystemDB, string.Empty);

				// The schema error handler is attached only around this load. It records the kind
				// of failure in PreviewErrorText for the catch block below, and it is detached
				// after the catch in both outcomes, because the catch absorbs every exception.
				DataFileLoader.ImportErrorHandler handler = new DataFileLoader.ImportErrorHandler(DataLoader_ImportSchemaError);
				DataLoader.ImportError += handler;
				try
				{
					using (new WaitCursor(ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("textWaitLoadSchema")))
					using (new BooleanHolder(ResettingControls))
					{
						// ResettingControls is held while items are added, so the combo's change
						// handler does not run SetNewTable. The list is not cleared first; every
						// path back to the disconnected state clears it through ResetTables.
						cmbTable.Items.AddRange((string[])((MDBFileLoader)DataLoader).LoadSchemaPreview(
													FilePath,
													chkProtected.Checked && chkPassword.Checked ? txtPassword.Text : null,
													chkProtected.Checked && chkLogin.Checked ? txtUser.Text : null,
													chkProtected.Checked && chkLogin.Checked ? txtUserPassword.Text : null,
													chkProtected.Checked && chkLogin.Checked && chkWorkgroup.Checked ? SystemDB : null).ToArray(typeof(string)));
					}					
					// A database with no tables still counts as connected; the empty-database
					// error lands on the file button and the table combo stays empty.
					if (cmbTable.Items.Count == 0)
					{
						error = SetError(panelFilePreview, "errorEmptyDatabase", "panelEmptyDatabase", true);
						LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.MDB_FILE_IS_EMPTY, FilePath);
					}
					else
					{
						LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.MDB_FILE_SCHEMA_LOADED, FilePath);
						panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoTable");
					}
					// Reached only when the schema load did not throw.
					Connected = true;		//connection successful
				}
				catch (Exception)
				{
					//read tables
					if (panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelErrorReadTables"))
					{
						// The schema handler set this text for any error code other than a connect
						// failure, so the database opened but listing failed. The panel stays
						// connected with the error on the file button. A connect failure leaves it
						// disconnected with the error on Connect; any other text sets neither.
						error = GlobalFunctions.AssemblyResourceManager.GetString("errorReadTables");
						Connected = true;				//we are connected
					}
					//no connection
					else if (panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnection"))
					{
						errorPreview = GlobalFunctions.AssemblyResourceManager.GetString("errorNoConnection");
					}
				}
				DataLoader.ImportError -= handler;
				Validator.SetError(btnBrowseForFile, error);
				Validator.SetError(btnConnect, errorPreview);
			}
			else		//connected, disconnect
			{
				// Disconnecting clears both the file and table errors, because they refer to a
				// connection that no longer exists.
				Validator.SetError(btnBrowseForFile, string.Empty);
				Validator.SetError(cmbTable, string.Empty);
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.MDB_FILE_SCHEMA_UNLOADED, FilePath);
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnection");
				SetDisconnected();
			}
			EnableControls();
		}
		private void cmbTable_PostponedSelectedIndexChanged(object sender, EventArgs e)
		{
			// Commits the newly selected table unless the combo is being changed by code under
			// ResettingControls.
			if (ResettingControls.Value) return;	// Control is in state of reset		
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.SELECTED_MDB_TABLE, cmbTable.Text);
			SetNewTable();
		}

		private void cmbTable_Validating(object sender, CancelEventArgs e)
		{
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ENTERED_MDB_TABLE, cmbTable.Text);
			// Leaving the combo commits typed text too, so a typed table name is loaded even
			// without a list selection. The event is never cancelled.
			SetNewTable();
		}

		private void cmbTable_EscapeKey(object sender, EventArgs e)
		{
			// Escape reverts the combo to the last committed TableName, or to the placeholder text
			// when none is committed.
			SetTableCombo(TableName);
		}

		private void cmbTable_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Disable error messages
			Validator.SetError(btnBrowseForFile, string.Empty);
			Validator.SetError(cmbTable, string.Empty);
			// Any keystroke clears file and table errors and marks the preview as waiting for a
			// table until the typed name is committed.
			panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoTable");
		}

		private void btnBrowseForSystemDB_Click(object sender, EventArgs e)
		{
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.BROWSE_FOR_SYSTEM_DB);
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = GlobalFunctions.AssemblyResourceManager.GetString("filterMdwFiles");
			// The shared all-files entry is appended after the workgroup filter, so any file can
			// be chosen.
			dlg.Filter += GlobalFunctions.AllFilesFilter;
			if (dlg.ShowDialog(ParentForm) == DialogResult.OK)
			{
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.SELECTED_SYSTEM_DB, dlg.FileName);
				// The setter writes the same path back into the text box. SetControlsAfterEditing
				// then clears the missing-workgroup error that a previous connect attempt may have
				// set.
				SystemDB = txtWorkgroup.Text = dlg.FileName;
				SetControlsAfterEditing();
			}
			else
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.CANCELLED_SYSTEM_DB);
		}
		#endregion

		#region Implementation

		/// <summary>
		/// Disables panel when there is no license.
		/// </summary>
		private void DisablePanel()
		{
			// Only the path controls are disabled. While FilePath stays empty, EnableControls
			// keeps Connect and the security options disabled as well.
			lblPath.Enabled = txtFilePath.Enabled = btnBrowseForFile.Enabled = false;
		}

		/// <summary>
		/// Update control enabled state.
		/// </summary>
		private void EnableControls()
		{
			// Connect button
			btnConnect.Enabled = (FilePath.Length > 0);
			// The caption follows Connected, so the same button shows Connect or Disconnect to
			// match the toggle in btnConnect_Click.
			btnConnect.Text = GlobalFunctions.AssemblyResourceManager.GetString(Connected ? "textButtonDisconnect" : "textButtonConnect");

			// Security
			grpSecurity.Enabled = chkProtected.Enabled = ((FilePath.Length > 0) && !Connected);
			// Security options form a cascade: each level is enabled only when its parent is
			// enabled and checked. They stay editable only while a file is set and the panel is
			// disconnected, so credentials cannot change under an open connection.
			chkPassword.Enabled = chkLogin.Enabled = chkProtected.Enabled && chkProtected.Checked;
			txtPassword.Enabled = chkPassword.Enabled && chkPassword.Checked;
			// Example: file set, disconnected, protected and login checked, workgroup unchecked.
			// Then chkPassword, chkLogin, txtUser, txtUserPassword and chkWorkgroup are enabled,
			// while txtWorkgroup and its browse button are disabled.
			txtUser.Enabled = txtUserPassword.Enabled = lblUserPassword.Enabled = chkWorkgroup.Enabled = chkLogin.Enabled && chkLogin.Checked;
			txtWorkgroup.Enabled = btnBrowseForSystemDB.Enabled = chkWorkgroup.Enabled && chkWorkgroup.Checked;

			// Table
			lblTable.Enabled = cmbTable.Enabled = Connected;
		}
		/// <summary>
		/// Fill up preview control
		/// </summary>
		/// <returns>
		/// Return "true" if the table data was loaded.
		/// </returns>
		private bool FillPreviewControl()
		{
			// Returns false on any exception. Details reach the user through
			// DataLoader_ImportError, which is attached only for this load. TableName and FileName
			// change only after a successful load, so a failed attempt keeps the previously
			// committed table.
			bool result = true;
			using (FunctionProfiler profiler = new FunctionProfiler("pnlImportMSAccess::FillPreviewControl"))
			{
				DataFileLoader.ImportErrorHandler handler = new DataFileLoader.ImportErrorHandler(DataLoader_ImportError);
				DataLoader.ImportError += handler;

				try
				{
					using (new WaitCursor(ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("textWaitLoadTable")))
					{
						// The same credential rules as ImportData apply, but the table comes from
						// the combo's current text rather than the committed TableName.
						panelFilePreview.Data = ((MDBFileLoader)DataLoader).LoadData(
													FilePath,
													chkProtected.Checked && chkPassword.Checked ? txtPassword.Text : null,
													chkProtected.Checked && chkLogin.Checked ? txtUser.Text : null,
													chkProtected.Checked && chkLogin.Checked ? txtUserPassword.Text : null,
													chkProtected.Checked && chkLogin.Checked && chkWorkgroup.Checked ? SystemDB : null,
													cmbTable.Text);
					}
					TableName = cmbTable.Text;
					// The file name uses the constructed format that SetNewTable compares against
					// pnlImportBase.Files and that SelectLoadedData parses back.
					FileName = ConstructFileName(FilePath, TableName);

					// StatusTableOk is the status ValidateData requires before it accepts the panel
					// without checking the preview's error text.
					panelFilePreview.FileStatus = ctlFilePreview.FileStatusEnum.StatusTableOk;
					LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.MDB_TABLE_LOADED, TableName);
				}
				catch (Exception)
				{ result = false; }

				// Detached after the try/catch, so it runs whether or not the load failed.
				DataLoader.ImportError -= handler;
			}
			return result;
		}

		/// <summary>
		/// Report schema loading errors.
		/// </summary>
		/// <param name="error">Error code</param>
		/// <param name="errorData">Additional data specifying what was wrong</param>
		/// <param name="e">Extended Exception if applicable</param>
		private void DataLoader_ImportSchemaError(DataParser.ERRORCODE error, string errorData, Exception e)
		{
			// Stops the wait cursor before any message box appears. An IMPORTDATA_OPEN code
			// maps to the no-connection text and every other code to the read-tables text;
			// btnConnect_Click's catch compares against exactly these two. It reads e.Message and
			// e.StackTrace, so it relies on the loader passing an exception.
			WaitCursor.Stop();
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_LOADING_MDB_FILE_LIST,
				error, FilePath, e.Message, e.StackTrace);
			if (error == DataParser.ERRORCODE.IMPORTDATA_OPEN)
			{
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnection");
				baseMessageBox.ShowError(ParentForm, (Mapper.ERRORCODE)error, pnlImportBase.AppStatus, String.Empty, e);
			}
			else
			{
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelErrorReadTables");
				baseMessageBox.Show(ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("errorReadTables"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Report data loading errors. Called from the loader.
		/// </summary>
		/// <param name="error">Error code</param>
		/// <param name="errorData">Additional data specifying what was wrong</param>
		/// <param name="e">Extended Exception if applicable</param>
		private void DataLoader_ImportError(DataParser.ERRORCODE error, string errorData, Exception e)
		{
			WaitCursor.Stop();
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_LOADING_MDB_FILE_TABLE,
				error, cmbTable.Text, FilePath, e.Message, e.StackTrace);
			// Only a connect failure changes the preview text. SetNewTable reads this to choose
			// between disconnecting and reporting a wrong table.
			if (error == DataParser.ERRORCODE.IMPORTDATA_OPEN)
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnection");
			// NoErrorMsg is held during SelectLoadedData, so failures in a selection made by code
			// are logged without a message box.
			if (!NoErrorMsg.Value)
				baseMessageBox.ShowError(ParentForm, (Mapper.ERRORCODE)error, pnlImportBase.AppStatus, String.Empty, e);
		}

		#region Construction, destruction of file name

		/// <summary>
		/// Construct a proper file name.
		/// </summary>
		/// <param name="filepath">MDB file path</param>
		/// <param name="table">Table name</param>
		/// <returns>File name constructed from file path and table name</returns>
		/// <remarks>
		/// This is the way file name had to look like for MS Access module
		/// </remarks>
		private string ConstructFileName(string filepath, string table)
		{
			// Produces three lines. Example: "a.mdb" and table "T1" give "MSACCESS", a newline,
			// "a.mdb", a newline, then "T1".
			return Constants.csMSAccessFileNamePrefix + Environment.NewLine + filepath + Environment.NewLine + table;
		}

		/// <summary>
		/// It resversed Construct File Name.
		/// </summary>
		/// <param name="source">Constructed file name</param>
		/// <param name="filepath">Output file path</param>
		/// <param name="table">Output table name</param>
		/// <remarks>
		/// This is the way file name had to look like for MS Access module
		/// </remarks>
		private void UnconstructFileName(string source, out string filepath, out string table)
		{
			// Splitting on each newline character turns a two-character newline into separators
			// with an empty entry between them. "MSACCESS\r\na.mdb\r\nT1" becomes ["MSACCESS", "",
			// "a.mdb", "", "T1"], which is why indexes 2 and 4 are read.
			string[] words = source.Split(Environment.NewLine.ToCharArray());
			filepath = words[2];
			table = words[4];
		}
		#endregion
		/// <summary>
		/// Set controls to a proper state depending on outer factors
		/// </summary>
		private void SetControlsAfterEditing()
		{
			// Any security edit invalidates earlier results: file, connect and workgroup errors
			// are cleared, and the preview reverts to the no-connection text. Connected is not
			// changed here, because these controls are editable only while disconnected.
			Validator.SetError(btnBrowseForFile, string.Empty);
			Validator.SetError(btnConnect, string.Empty);
			Validator.SetError(btnBrowseForSystemDB, string.Empty);
			panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnection");

			EnableControls();
		}

		/// <summary>
		/// Sets the controls into disconnected state.
		/// </summary>
		private void SetDisconnected()
		{
			// The flag is cleared first, so EnableControls reads the disconnected state and
			// disables the table combo.
			Connected = false;
			ResetTables();
			EnableControls();
		}
		/// <summary>
		/// Reset controls used to specify security.
		/// </summary>
		private void ResetControls()
		{
			// Full reset for a newly chosen file: errors, the connection flag, the security check
			// boxes, the credential text boxes (back to the designer's text), the workgroup path
			// and the table list.
			Validator.SetError(cmbTable, string.Empty);
			Validator.SetError(btnConnect, string.Empty);
			Validator.SetError(btnBrowseForFile, string.Empty);
			Validator.SetError(btnBrowseForSystemDB, string.Empty);
			Connected = false;

			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(pnlImportMSAccess));
			using (new BooleanHolder(ResettingControls))	//halt changed event handlers
			{
				// These assignments are made under the holder, so the check-box and text handlers
				// do not run SetControlsAfterEditing partway through the reset.
				chkProtected.Checked = false;
				chkLogin.Checked = false;
				chkPassword.Checked = false;
				chkWorkgroup.Checked = false;
				txtPassword.Text = resources.GetString("txtPassword.Text");
				txtUser.Text = resources.GetString("txtUser.Text");
				txtUserPassword.Text = resources.GetString("txtUserPassword.Text");
			}
			// Set outside the holder; its setter only writes txtWorkgroup, which has no change
			// handler attached.
			SystemDB = String.Empty;
			ResetTables();
		}

		/// <summary>
		/// Reset table combo.
		/// </summary>
		private void ResetTables()
		{
			using (new BooleanHolder(ResettingControls))	//halt changed event handlers
			{
				// Clearing under the holder keeps the selection-change handler from trying to
				// commit a table.
				cmbTable.Items.Clear();
			}
			SetTableCombo(String.Empty);
		}

		/// <summary>
		/// Set the table combo to a known predefined state.
		/// </summary>
		/// <param name="val">Current selected value</param>
		private void SetTableCombo(string val)
		{
			using (new BooleanHolder(ResettingControls))	//halt changed event handlers
			{
				// An empty value shows the placeholder resource text while TableName becomes
				// empty, so the displayed text and TableName can differ. For example,
				// SetTableCombo("") shows the placeholder and leaves TableName as "".
				cmbTable.Text = (val.Length > 0) ? val : (new System.Resources.ResourceManager(typeof(pnlImportMSAccess)).GetString("cmbTable.Text"));
			}
			TableName = val;
		}
		/// <summary>
		/// Set the table based on user changes.
		/// </summary>
		private void SetNewTable()
		{
			// Commits the combo's text as the table in one of four ways: report a duplicate, reset
			// on an empty name, load the preview, or handle a failed load. The resulting error is
			// always written to the combo, so an empty string clears old table errors.
			Validator.SetError(btnBrowseForFile, string.Empty);
			string error = string.Empty;

			//wrong table name
			if (pnlImportBase.Files.Contains(ConstructFileName(FilePath, cmbTable.Text)))
			{
				// The constructed name matches the FileName format, so choosing a table from this
				// file that is already in the import list is reported and not reloaded.
				error = SetError(panelFilePreview, "errorDuplicateTable", "panelDuplicateTable", true);
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.DUPLICATE_MDB_TABLE, cmbTable.Text);
			}
			//empty table name
			else if (cmbTable.Text.Length == 0)
			{
				// An empty name restores the placeholder and clears TableName; the preview then
				// asks for a table.
				SetTableCombo(string.Empty);
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoTable");
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.EMPTY_MDB_TABLE);
			}
				//trying to select new table
			else if (!FillPreviewControl())
			{
				//no database connection
				if (panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnection"))
				{
					// DataLoader_ImportError set the no-connection text, so the panel disconnects
					// and puts the connect error on the Connect button, where ValidateData will
					// report it.
					SetDisconnected();
					Validator.SetError(btnConnect, GlobalFunctions.AssemblyResourceManager.GetString("errorNoConnection"));
				}
				//some problem with file
				else
				{
					// Any other load failure leaves the connection open and marks the typed table
					// as wrong.
					error = SetError(panelFilePreview, "errorWrongTable", "panelWrongTable", false);
					LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.WRONG_MDB_TABLE, cmbTable.Text);
				}
			}

			Validator.SetError(cmbTable, error);
		}
		#endregion

		#region Save/Load control state
		/// <summary>
		/// Save data for import in a background mode.
		/// </summary>
		/// <param name="formatter">Formatter used for serialization</param>
		/// <param name="stream">Memory steam used for serialization</param>
		protected override void LoadState(IFormatter formatter, MemoryStream stream)
		{
			// Save file properties
			base.LoadState(formatter, stream);
			// Values are written in a fixed order that SaveState must read in the same sequence:
			// base state, file path, protected, login, user name, workgroup flag, workgroup text,
			// password flag. Neither password is written.
			formatter.Serialize(stream, FilePath);

			// Save database properties
			formatter.Serialize(stream, chkProtected.Checked);
			formatter.Serialize(stream, chkLogin.Checked);
			formatter.Serialize(stream, txtUser.Text);
			formatter.Serialize(stream, chkWorkgroup.Checked);
			// This is the text box's text, which is the placeholder when no workgroup file was
			// chosen, not only a path.
			formatter.Serialize(stream, txtWorkgroup.Text);
			formatter.Serialize(stream, chkPassword.Checked);
		}

		/// <summary>
		/// Load data for import in a background mode.
		/// </summary>
		/// <param name="formatter">Formatter used for serialization</param>
		/// <param name="stream">Memory steam used for serialization</param>
		protected override void SaveState(IFormatter formatter, MemoryStream stream)
		{
			// Load file properties
			base.SaveState(formatter, stream);
			// Reads back in the order LoadState wrote. If the file no longer exists it returns
			// after reading only the path, leaving the panel as it was.
			string filePath = (string)formatter.Deserialize(stream);
			if (!File.Exists(filePath))
			{
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.PREVIOUS_MDB_DOES_NOT_EXIST, filePath);
				return;
			}

			//load database properties													
			bool bProtected = (bool)formatter.Deserialize(stream);
			bool bLogin = (bool)formatter.Deserialize(stream);
			string sUser = (string)formatter.Deserialize(stream);
			bool bWorkgroup = (bool)formatter.Deserialize(stream);
			string sWorkgroup = (string)formatter.Deserialize(stream);
			bool bPassword = (bool)formatter.Deserialize(stream);

			// Connect to the database and load correct structure
			if (!bLogin && !bPassword)
			{
				// Reconnects automatically only when neither login nor database password was
				// saved, since no password is stored. Otherwise the panel is restored disconnected
				// and shows the no-connection text.
				try
				{
					using (new WaitCursor(ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("textWaitLoadSchema")))
					using (new BooleanHolder(ResettingControls))
					{
						// Schema is loaded with all credentials null, under the holder so the
						// combo's handlers stay silent.
						cmbTable.Items.AddRange((string[])((MDBFileLoader)DataLoader).LoadSchemaPreview(
													filePath, null, null, null, null).ToArray(typeof(string)));
					}
					if (cmbTable.Items.Count == 0)
					{
						LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.PREVIOUS_MDB_IS_EMPTY, filePath);
						// An empty database ends the restore before FilePath and the security
						// options are applied.
						return;
					}
				}
				catch (Exception e)
				{
					// Logs the inner exception's message and stops the restore without applying
					// any saved values.
					LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.PREVIOUS_MDB_CANNOT_CONNECT,
						filePath, e.InnerException.Message);
					return;
				}
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.PREVIOUS_MDB_IS_LOADED, filePath);
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoTable");
				// Set before FilePath is assigned, so EnableControls at the end enables the table
				// combo for the reconnected file.
				Connected = true;		//connecteed
			}
			else
			{
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.PREVIOUS_MDB_REQUIRES_PASSWORD, filePath);
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnection");
			}

			// Set controls state
			FilePath = filePath;
			// Saved options are applied with the change handlers halted. The SystemDB setter puts
			// the saved workgroup text back into its box; EnableControls then recomputes which
			// controls are enabled from the restored flags.
			using (new BooleanHolder(ResettingControls))	//halt changed event handlers
			{
				chkProtected.Checked = bProtected;
				chkLogin.Checked = bLogin;
				txtUser.Text = sUser;
				chkWorkgroup.Checked = bWorkgroup;
				SystemDB = sWorkgroup;
				chkPassword.Checked = bPassword;
			}
			EnableControls();
		}

		/// <summary>
		/// Perform actions when panel is finally visible.
		/// </summary>
		private void PostVisibleChanged()
		{
			// Enable/disable content & controls depending on available license.
			if (!Allowed)
			{
				// The license check comes first. Without a license the path controls are disabled,
				// the preview shows why, and a warning is shown once.
				DisablePanel();
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNotLicensedToUse");
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_MDB_NO_LICENSE_TO_USE);
				baseMessageBox.Show(ParentForm, string.Format(GlobalFunctions.AssemblyResourceManager.GetString("errorNotLicensedToUse"), GlobalFunctions.AssemblyResourceManager.GetString("errorMDB")), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			// Disable content if MDAC is not installed. This way a systematic check (e.g. by Documents Loader task) can be performed.
			else if (!DataLoader.IsDatabaseEnabled())
			{
				// Reached only when licensed: if the loader reports the database engine
				// unavailable, the panel is disabled the same way with its own message.
				DisablePanel();
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoDatabaseAccess");
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_MDB_MDAC_NOT_INSTALLED);
				baseMessageBox.Show(ParentForm, string.Format(GlobalFunctions.AssemblyResourceManager.GetString("errorMDACNotInstalled"), GlobalFunctions.AssemblyResourceManager.GetString("errorMDB")), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion
		#region Utility functions

		/// <summary>
		/// Call back function to select loaded data by its name.
		/// </summary>
		/// <param name="source">Source name</param>
		public override void SelectLoadedData(string source)
		{
			// Acts only when loading is enabled, the panel is connected to the same file (paths
			// compared case-insensitively), and the table appears exactly in the list. Otherwise
			// the call does nothing.
			if (!LoadEnabled) return;

			string filepath, table;
			// The source string is expected in ConstructFileName's three-line format; indexes 2
			// and 4 of the split give the path and table.
			UnconstructFileName(source, out filepath, out table);
			if (Connected && (FilePath.ToUpper() == filepath.ToUpper()) && (cmbTable.FindStringExact(table) >= 0))
			{
				// Puts the table name in the combo before committing, because SetNewTable reads
				// the combo's text rather than TableName.
				SetTableCombo(table);
				using (new BooleanHolder(NoErrorMsg))
				{
					SetNewTable();
				}
			}
		}
		#endregion
	}
}

#pragma warning restore 1591
