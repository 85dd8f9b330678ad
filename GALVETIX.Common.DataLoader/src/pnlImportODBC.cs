/*
 * Lets the user pick a user, system or file ODBC data source, connect to it to list its tables,
 * pick a table to preview, and then import that table. The source radios and combos write
 * DataSourceName or FileDataSourceName and call SetControlsAfterEditing, which always drops the
 * connection. The Connect button loads the table list into cmbTable, and a table choice runs
 * SetNewTable and FillPreviewControl, which set TableName and FileName. ValidateData then reads
 * the error icons and the preview text, and ImportData hands the source and table to the ODBC
 * loader. Programmatic changes to controls run inside a BooleanHolder on ResettingControls so that
 * the event handlers ignore them, and LoadState and SaveState write and read the same five values
 * in the same order.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;

using GALVETIX.Common.DataParser;
using GALVETIX.Common.Utils;
using GALVETIX.Common.Mapper;
using GALVETIX.Common.GUI;
using GALVETIX.Common.GUI.Controls;
using GALVETIX.Common.GUI.Dialogs;
using GALVETIX.Common.GUI.Win32;
using GALVETIX.Common.Logger.Logging.Helpers;

namespace GALVETIX.Common.DataLoader
{
	/// <summary>
	/// Import panel for reading tables from ODBC data sources.
	/// </summary>
	public class pnlImportODBC : pnlImportBase
	{
		#region Local variables

		/// <summary>
		/// Besides showing rows, PreviewErrorText acts as a status marker: several methods compare
		/// it with resource strings to decide which error to report.
		/// </summary>
		private ctlFilePreview panelFilePreview;
		private RadioButton rdUserDSN;
		private ComboBox cmbUserDSN;
		private System.Windows.Forms.RadioButton rdSystemDSN;
		private ComboBox cmbSystemDSN;
		private System.Windows.Forms.RadioButton rdFileDSN;
		protected GALVETIX.Common.GUI.Controls.baseButton btnBrowseForFile;
		protected System.Windows.Forms.TextBox txtFilePath;
		private GALVETIX.Common.GUI.Controls.baseButton btnConnect;
		private GALVETIX.Common.GUI.Controls.baseComboBoxWithEditableValue cmbTable;
		private System.Windows.Forms.Label lblTable;
		private System.Windows.Forms.GroupBox grpDSN;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		// Name of table currently selected in cmbTable.
		string _tableName = String.Empty;
		/// <summary>
		/// True after the table list was loaded, even if it is empty, or after a failure that
		/// affected only reading the tables; it drives the button caption and which controls are
		/// enabled.
		/// </summary>
		bool _connected = false;
		/// <summary>
		/// One DSN name shared by the user and system combos; whichever radio or combo changed last
		/// writes it.
		/// </summary>
		string _dataSourceName = String.Empty;
		/// <summary>
		/// Full path of the .dsn file chosen with the browse dialog; it is used only while
		/// rdFileDSN is checked.
		/// </summary>
		string _fileDataSourceName = String.Empty;
		/// <summary>
		/// Set when the first-visibility setup is queued, so the DSN lists are filled only once per
		/// panel.
		/// </summary>
		bool _dsnListInitialized = false;
		/// <summary>
		/// Static, so every instance of the panel in the process shares it; when true, the browse
		/// dialog opens in the default DSN folder.
		/// </summary>
		static bool _bSetFileDSNInitialFolder = true;

		#endregion

		#region Constructor/Destructor

		/// <summary>
		/// Creates and initializes a <c>pnlImportODBC</c> object.
		/// </summary>
		public pnlImportODBC()
		{

			InitializeComponent();

			// The casts of DataLoader to ODBCLoader used throughout this class require the loader
			// to be of this type.
			_dataLoader = new ODBCLoader();

			// "panelNoSource" is the starting preview text, and ValidateData checks for it to
			// report that no data source was chosen.
			panelFilePreview.PreviewLabel = GlobalFunctions.AssemblyResourceManager.GetString("labelPreviewTable");
			panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoSource");
			// Pressing Escape in the editable combo puts back the last accepted table name.
			cmbTable.EscapeKey +=new EventHandler(cmbTable_EscapeKey);
			// At construction no source is selected, so Connect starts disabled and the table
			// controls start off.
			EnableControls();
		}

		#endregion

		#region Dispose()

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(pnlImportODBC));
			this.panelFilePreview = new GALVETIX.Common.GUI.Controls.ctlFilePreview();
			this.rdUserDSN = new System.Windows.Forms.RadioButton();
			this.cmbUserDSN = new System.Windows.Forms.ComboBox();
			this.cmbSystemDSN = new System.Windows.Forms.ComboBox();
			this.rdSystemDSN = new System.Windows.Forms.RadioButton();
			this.rdFileDSN = new System.Windows.Forms.RadioButton();
			this.btnBrowseForFile = new GALVETIX.Common.GUI.Controls.baseButton();
			this.txtFilePath = new System.Windows.Forms.TextBox();
			this.btnConnect = new GALVETIX.Common.GUI.Controls.baseButton();
			this.cmbTable = new GALVETIX.Common.GUI.Controls.baseComboBoxWithEditableValue();
			this.lblTable = new System.Windows.Forms.Label();
			this.grpDSN = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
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
			// rdUserDSN
			// 
			this.rdUserDSN.AccessibleDescription = resources.GetString("rdUserDSN.AccessibleDescription");
			this.rdUserDSN.AccessibleName = resources.GetString("rdUserDSN.AccessibleName");
			this.rdUserDSN.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rdUserDSN.Anchor")));
			this.rdUserDSN.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rdUserDSN.Appearance")));
			this.rdUserDSN.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdUserDSN.BackgroundImage")));
			this.rdUserDSN.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdUserDSN.CheckAlign")));
			this.rdUserDSN.Checked = true;
			this.rdUserDSN.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rdUserDSN.Dock")));
			this.rdUserDSN.Enabled = ((bool)(resources.GetObject("rdUserDSN.Enabled")));
			this.rdUserDSN.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rdUserDSN.FlatStyle")));
			this.rdUserDSN.Font = ((System.Drawing.Font)(resources.GetObject("rdUserDSN.Font")));
			this.rdUserDSN.Image = ((System.Drawing.Image)(resources.GetObject("rdUserDSN.Image")));
			this.rdUserDSN.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdUserDSN.ImageAlign")));
			this.rdUserDSN.ImageIndex = ((int)(resources.GetObject("rdUserDSN.ImageIndex")));
			this.rdUserDSN.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rdUserDSN.ImeMode")));
			this.rdUserDSN.Location = ((System.Drawing.Point)(resources.GetObject("rdUserDSN.Location")));
			this.rdUserDSN.Name = "rdUserDSN";
			this.rdUserDSN.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rdUserDSN.RightToLeft")));
			this.rdUserDSN.Size = ((System.Drawing.Size)(resources.GetObject("rdUserDSN.Size")));
			this.rdUserDSN.TabIndex = ((int)(resources.GetObject("rdUserDSN.TabIndex")));
			this.rdUserDSN.TabStop = true;
			this.rdUserDSN.Text = resources.GetString("rdUserDSN.Text");
			this.rdUserDSN.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdUserDSN.TextAlign")));
			this.rdUserDSN.Visible = ((bool)(resources.GetObject("rdUserDSN.Visible")));
			this.rdUserDSN.CheckedChanged += new System.EventHandler(this.rdUserDSN_CheckedChanged);
			// 
			// cmbUserDSN
			// 
			this.cmbUserDSN.AccessibleDescription = resources.GetString("cmbUserDSN.AccessibleDescription");
			this.cmbUserDSN.AccessibleName = resources.GetString("cmbUserDSN.AccessibleName");
			this.cmbUserDSN.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbUserDSN.Anchor")));
			this.cmbUserDSN.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbUserDSN.BackgroundImage")));
			this.cmbUserDSN.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbUserDSN.Dock")));
			this.cmbUserDSN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbUserDSN.Enabled = ((bool)(resources.GetObject("cmbUserDSN.Enabled")));
			this.cmbUserDSN.Font = ((System.Drawing.Font)(resources.GetObject("cmbUserDSN.Font")));
			this.cmbUserDSN.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbUserDSN.ImeMode")));
			this.cmbUserDSN.IntegralHeight = ((bool)(resources.GetObject("cmbUserDSN.IntegralHeight")));
			this.cmbUserDSN.ItemHeight = ((int)(resources.GetObject("cmbUserDSN.ItemHeight")));
			this.cmbUserDSN.Location = ((System.Drawing.Point)(resources.GetObject("cmbUserDSN.Location")));
			this.cmbUserDSN.MaxDropDownItems = ((int)(resources.GetObject("cmbUserDSN.MaxDropDownItems")));
			this.cmbUserDSN.MaxLength = ((int)(resources.GetObject("cmbUserDSN.MaxLength")));
			this.cmbUserDSN.Name = "cmbUserDSN";
			this.cmbUserDSN.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbUserDSN.RightToLeft")));
			this.cmbUserDSN.Size = ((System.Drawing.Size)(resources.GetObject("cmbUserDSN.Size")));
			this.cmbUserDSN.TabIndex = ((int)(resources.GetObject("cmbUserDSN.TabIndex")));
			this.cmbUserDSN.Text = resources.GetString("cmbUserDSN.Text");
			this.cmbUserDSN.Visible = ((bool)(resources.GetObject("cmbUserDSN.Visible")));
			this.cmbUserDSN.SelectedIndexChanged += new System.EventHandler(this.cmbUserDSN_SelectedIndexChanged);
			// 
			// cmbSystemDSN
			// 
			this.cmbSystemDSN.AccessibleDescription = resources.GetString("cmbSystemDSN.AccessibleDescription");
			this.cmbSystemDSN.AccessibleName = resources.GetString("cmbSystemDSN.AccessibleName");
			this.cmbSystemDSN.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbSystemDSN.Anchor")));
			this.cmbSystemDSN.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbSystemDSN.BackgroundImage")));
			this.cmbSystemDSN.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbSystemDSN.Dock")));
			this.cmbSystemDSN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSystemDSN.Enabled = ((bool)(resources.GetObject("cmbSystemDSN.Enabled")));
			this.cmbSystemDSN.Font = ((System.Drawing.Font)(resources.GetObject("cmbSystemDSN.Font")));
			this.cmbSystemDSN.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbSystemDSN.ImeMode")));
			this.cmbSystemDSN.IntegralHeight = ((bool)(resources.GetObject("cmbSystemDSN.IntegralHeight")));
			this.cmbSystemDSN.ItemHeight = ((int)(resources.GetObject("cmbSystemDSN.ItemHeight")));
			this.cmbSystemDSN.Location = ((System.Drawing.Point)(resources.GetObject("cmbSystemDSN.Location")));
			this.cmbSystemDSN.MaxDropDownItems = ((int)(resources.GetObject("cmbSystemDSN.MaxDropDownItems")));
			this.cmbSystemDSN.MaxLength = ((int)(resources.GetObject("cmbSystemDSN.MaxLength")));
			this.cmbSystemDSN.Name = "cmbSystemDSN";
			this.cmbSystemDSN.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbSystemDSN.RightToLeft")));
			this.cmbSystemDSN.Size = ((System.Drawing.Size)(resources.GetObject("cmbSystemDSN.Size")));
			this.cmbSystemDSN.TabIndex = ((int)(resources.GetObject("cmbSystemDSN.TabIndex")));
			this.cmbSystemDSN.Text = resources.GetString("cmbSystemDSN.Text");
			this.cmbSystemDSN.Visible = ((bool)(resources.GetObject("cmbSystemDSN.Visible")));
			this.cmbSystemDSN.SelectedIndexChanged += new System.EventHandler(this.cmbSystemDSN_SelectedIndexChanged);
			// 
			// rdSystemDSN
			// 
			this.rdSystemDSN.AccessibleDescription = resources.GetString("rdSystemDSN.AccessibleDescription");
			this.rdSystemDSN.AccessibleName = resources.GetString("rdSystemDSN.AccessibleName");
			this.rdSystemDSN.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rdSystemDSN.Anchor")));
			this.rdSystemDSN.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rdSystemDSN.Appearance")));
			this.rdSystemDSN.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdSystemDSN.BackgroundImage")));
			this.rdSystemDSN.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdSystemDSN.CheckAlign")));
			this.rdSystemDSN.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rdSystemDSN.Dock")));
			this.rdSystemDSN.Enabled = ((bool)(resources.GetObject("rdSystemDSN.Enabled")));
			this.rdSystemDSN.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rdSystemDSN.FlatStyle")));
			this.rdSystemDSN.Font = ((System.Drawing.Font)(resources.GetObject("rdSystemDSN.Font")));
			this.rdSystemDSN.Image = ((System.Drawing.Image)(resources.GetObject("rdSystemDSN.Image")));
			this.rdSystemDSN.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdSystemDSN.ImageAlign")));
			this.rdSystemDSN.ImageIndex = ((int)(resources.GetObject("rdSystemDSN.ImageIndex")));
			this.rdSystemDSN.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rdSystemDSN.ImeMode")));
			this.rdSystemDSN.Location = ((System.Drawing.Point)(resources.GetObject("rdSystemDSN.Location")));
			this.rdSystemDSN.Name = "rdSystemDSN";
			this.rdSystemDSN.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rdSystemDSN.RightToLeft")));
			this.rdSystemDSN.Size = ((System.Drawing.Size)(resources.GetObject("rdSystemDSN.Size")));
			this.rdSystemDSN.TabIndex = ((int)(resources.GetObject("rdSystemDSN.TabIndex")));
			this.rdSystemDSN.Text = resources.GetString("rdSystemDSN.Text");
			this.rdSystemDSN.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdSystemDSN.TextAlign")));
			this.rdSystemDSN.Visible = ((bool)(resources.GetObject("rdSystemDSN.Visible")));
			this.rdSystemDSN.CheckedChanged += new System.EventHandler(this.rdSystemDSN_CheckedChanged);
			// 
			// rdFileDSN
			// 
			this.rdFileDSN.AccessibleDescription = resources.GetString("rdFileDSN.AccessibleDescription");
			this.rdFileDSN.AccessibleName = resources.GetString("rdFileDSN.AccessibleName");
			this.rdFileDSN.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rdFileDSN.Anchor")));
			this.rdFileDSN.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rdFileDSN.Appearance")));
			this.rdFileDSN.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdFileDSN.BackgroundImage")));
			this.rdFileDSN.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdFileDSN.CheckAlign")));
			this.rdFileDSN.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rdFileDSN.Dock")));
			this.rdFileDSN.Enabled = ((bool)(resources.GetObject("rdFileDSN.Enabled")));
			this.rdFileDSN.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rdFileDSN.FlatStyle")));
			this.rdFileDSN.Font = ((System.Drawing.Font)(resources.GetObject("rdFileDSN.Font")));
			this.rdFileDSN.Image = ((System.Drawing.Image)(resources.GetObject("rdFileDSN.Image")));
			this.rdFileDSN.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdFileDSN.ImageAlign")));
			this.rdFileDSN.ImageIndex = ((int)(resources.GetObject("rdFileDSN.ImageIndex")));
			this.rdFileDSN.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rdFileDSN.ImeMode")));
			this.rdFileDSN.Location = ((System.Drawing.Point)(resources.GetObject("rdFileDSN.Location")));
			this.rdFileDSN.Name = "rdFileDSN";
			this.rdFileDSN.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rdFileDSN.RightToLeft")));
			this.rdFileDSN.Size = ((System.Drawing.Size)(resources.GetObject("rdFileDSN.Size")));
			this.rdFileDSN.TabIndex = ((int)(resources.GetObject("rdFileDSN.TabIndex")));
			this.rdFileDSN.Text = resources.GetString("rdFileDSN.Text");
			this.rdFileDSN.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdFileDSN.TextAlign")));
			this.rdFileDSN.Visible = ((bool)(resources.GetObject("rdFileDSN.Visible")));
			this.rdFileDSN.CheckedChanged += new System.EventHandler(this.rdFileDSN_CheckedChanged);
			// 
			// btnBrowseForFile
			// 
			this.btnBrowseForFile.AccessibleDescription = resources.GetString("btnBrowseForFile.AccessibleDescription");
			this.btnBrowseForFile.AccessibleName = resources.GetString("btnBrowseForFile.AccessibleName");
			this.btnBrowseForFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnBrowseForFile.Anchor")));
			this.btnBrowseForFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnBrowseForFile.BackgroundImage")));
			this.btnBrowseForFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnBrowseForFile.Dock")));
			this.btnBrowseForFile.Enabled = ((bool)(resources.GetObject("btnBrowseForFile.Enabled")));
			this.btnBrowseForFile.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnBrowseForFile.FlatStyle")));
			this.btnBrowseForFile.Font = ((System.Drawing.Font)(resources.GetObject("btnBrowseForFile.Font")));
			this.btnBrowseForFile.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowseForFile.Image")));
			this.btnBrowseForFile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnBrowseForFile.ImageAlign")));
			this.btnBrowseForFile.ImageIndex = ((int)(resources.GetObject("btnBrowseForFile.ImageIndex")));
			this.btnBrowseForFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnBrowseForFile.ImeMode")));
			this.btnBrowseForFile.Location = ((System.Drawing.Point)(resources.GetObject("btnBrowseForFile.Location")));
			this.btnBrowseForFile.Name = "btnBrowseForFile";
			this.btnBrowseForFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnBrowseForFile.RightToLeft")));
			this.btnBrowseForFile.Size = ((System.Drawing.Size)(resources.GetObject("btnBrowseForFile.Size")));
			this.btnBrowseForFile.TabIndex = ((int)(resources.GetObject("btnBrowseForFile.TabIndex")));
			this.btnBrowseForFile.Text = resources.GetString("btnBrowseForFile.Text");
			this.btnBrowseForFile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnBrowseForFile.TextAlign")));
			this.btnBrowseForFile.Visible = ((bool)(resources.GetObject("btnBrowseForFile.Visible")));
			this.btnBrowseForFile.Click += new System.EventHandler(this.btnBrowseForFile_Click);
			// 
			// txtFilePath
			// 
			this.txtFilePath.AccessibleDescription = resources.GetString("txtFilePath.AccessibleDescription");
			this.txtFilePath.AccessibleName = resources.GetString("txtFilePath.AccessibleName");
			this.txtFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtFilePath.Anchor")));
			this.txtFilePath.AutoSize = ((bool)(resources.GetObject("txtFilePath.AutoSize")));
			this.txtFilePath.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtFilePath.BackgroundImage")));
			this.txtFilePath.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtFilePath.Dock")));
			this.txtFilePath.Enabled = ((bool)(resources.GetObject("txtFilePath.Enabled")));
			this.txtFilePath.Font = ((System.Drawing.Font)(resources.GetObject("txtFilePath.Font")));
			this.txtFilePath.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtFilePath.ImeMode")));
			this.txtFilePath.Location = ((System.Drawing.Point)(resources.GetObject("txtFilePath.Location")));
			this.txtFilePath.MaxLength = ((int)(resources.GetObject("txtFilePath.MaxLength")));
			this.txtFilePath.Multiline = ((bool)(resources.GetObject("txtFilePath.Multiline")));
			this.txtFilePath.Name = "txtFilePath";
			this.txtFilePath.PasswordChar = ((char)(resources.GetObject("txtFilePath.PasswordChar")));
			this.txtFilePath.ReadOnly = true;
			this.txtFilePath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtFilePath.RightToLeft")));
			this.txtFilePath.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtFilePath.ScrollBars")));
			this.txtFilePath.Size = ((System.Drawing.Size)(resources.GetObject("txtFilePath.Size")));
			this.txtFilePath.TabIndex = ((int)(resources.GetObject("txtFilePath.TabIndex")));
			this.txtFilePath.TabStop = false;
			this.txtFilePath.Text = resources.GetString("txtFilePath.Text");
			this.txtFilePath.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtFilePath.TextAlign")));
			this.txtFilePath.Visible = ((bool)(resources.GetObject("txtFilePath.Visible")));
			this.txtFilePath.WordWrap = ((bool)(resources.GetObject("txtFilePath.WordWrap")));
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
			// grpDSN
			// 
			this.grpDSN.AccessibleDescription = resources.GetString("grpDSN.AccessibleDescription");
			this.grpDSN.AccessibleName = resources.GetString("grpDSN.AccessibleName");
			this.grpDSN.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpDSN.Anchor")));
			this.grpDSN.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpDSN.BackgroundImage")));
			this.grpDSN.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpDSN.Dock")));
			this.grpDSN.Enabled = ((bool)(resources.GetObject("grpDSN.Enabled")));
			this.grpDSN.Font = ((System.Drawing.Font)(resources.GetObject("grpDSN.Font")));
			this.grpDSN.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpDSN.ImeMode")));
			this.grpDSN.Location = ((System.Drawing.Point)(resources.GetObject("grpDSN.Location")));
			this.grpDSN.Name = "grpDSN";
			this.grpDSN.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpDSN.RightToLeft")));
			this.grpDSN.Size = ((System.Drawing.Size)(resources.GetObject("grpDSN.Size")));
			this.grpDSN.TabIndex = ((int)(resources.GetObject("grpDSN.TabIndex")));
			this.grpDSN.TabStop = false;
			this.grpDSN.Text = resources.GetString("grpDSN.Text");
			this.grpDSN.Visible = ((bool)(resources.GetObject("grpDSN.Visible")));
			// 
			// pnlImportODBC
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.btnConnect);
			this.Controls.Add(this.cmbTable);
			this.Controls.Add(this.lblTable);
			this.Controls.Add(this.btnBrowseForFile);
			this.Controls.Add(this.txtFilePath);
			this.Controls.Add(this.rdFileDSN);
			this.Controls.Add(this.cmbSystemDSN);
			this.Controls.Add(this.rdSystemDSN);
			this.Controls.Add(this.cmbUserDSN);
			this.Controls.Add(this.rdUserDSN);
			this.Controls.Add(this.panelFilePreview);
			this.Controls.Add(this.grpDSN);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "pnlImportODBC";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.VisibleChanged += new System.EventHandler(this.pnlImportODBC_VisibleChanged);
			this.ResumeLayout(false);

		}
		#endregion

		#region Logging methods

		/// <summary>
		/// Logs beginning of import in current UI language.
		/// </summary>
		public override void LogBeginImport()
		{
			// Reports the file path when a file DSN is checked and the DSN name otherwise, the
			// same choice GetSelectedDataSource makes.
			LoggerWrapper.LogScarce(Logger, LOGMESSAGE.IMPORTING_ODBC_SOURCE, 
				TableName, rdFileDSN.Checked ? FileDataSourceName : DataSourceName);
		}

		/// <summary>
		/// Logs ending of import in current UI language.
		/// </summary>
		public override void LogEndImport(bool bSuccess)
		{
			// Only the message id depends on bSuccess; the table and source arguments are the same
			// as in LogBeginImport.
			LoggerWrapper.LogScarce(Logger, 
				bSuccess ? LOGMESSAGE.ODBC_SUCCESSFULLY_IMPORTED : LOGMESSAGE.ODBC_IMPORT_CANCELLED, 
				TableName, rdFileDSN.Checked ? FileDataSourceName : DataSourceName);
		}

		#endregion

		#region Data import/validation

		/// <summary>
		/// Imports the selected table from the selected data source.
		/// </summary>
		public override bool ImportData()
		{
			// Passes the file-DSN flag so the loader knows whether the second argument is a DSN
			// name or a .dsn file path.
			try
			{
				return ((ODBCLoader)DataLoader).ImportData(rdFileDSN.Checked, GetSelectedDataSource(), TableName);
			}
			catch(Exception exc)
			{
				// A failed read drops the connection and the table list, so the user has to
				// reconnect before trying again.
				SetDisconnected(); 
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelErrorRead");
				Validator.SetError(GetDataSourceValidatedControl(), GlobalFunctions.AssemblyResourceManager.GetString("errorReadFile"));
				// The exception is rethrown after the error icon and preview text are set, so the
				// caller still sees the failure.
				throw exc;
			}
		}

		/// <summary>
		/// Validates the selected data source, the connection and the selected table.
		/// </summary>
		/// <returns><c>True</c> if no problem was found.</returns>
		public override bool ValidateData()
		{
			// Checks run in a fixed order: base checks, the source control, the Connect button,
			// the table combo, then the preview status; the first failure shows a message, moves
			// focus to the matching control and stops.
			if (!base.ValidateData())
				return false;

			// The error provider doubles as state here: a non-empty error on a control means that
			// step is not done.
			string strError;
			Control ctl = GetDataSourceValidatedControl();
			if ((strError = Validator.GetError(ctl)).Length > 0)
			{
				LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ERROR_ODBC_SOURCE_NOT_VALID);
				baseMessageBox.Show(ParentForm, strError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				ctl.Focus();
				return false;
			}
			if ((strError = Validator.GetError(btnConnect)).Length > 0)
			{
				LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ERROR_NO_ODBC_SOURCE_CONNECTION);
				baseMessageBox.Show(ParentForm, strError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				btnConnect.Focus();
				return false;
			}
			if ((strError = Validator.GetError(cmbTable)).Length > 0)
			{
				LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ERROR_ODBC_SOURCE_TABLE_NOT_VALID);
				baseMessageBox.Show(ParentForm, strError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				cmbTable.Focus();
				cmbTable.SelectAll();
				return false;
			}
			// When the preview is not OK, its error text shows which step is missing; the text is
			// matched against the same resource strings that set it.
			if (panelFilePreview.FileStatus != ctlFilePreview.FileStatusEnum.StatusTableOk)
			{
				if (panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelNoSource"))
				{
					// The error text from SetError is also attached to the current source control,
					// so the icon appears where the user has to act.
					strError = SetError(panelFilePreview, "errorNoSource", null, true);
					LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ERROR_NO_ODBC_SOURCE_NAME);
					Control ctrl = GetDataSourceValidatedControl();
					Validator.SetError(ctrl, strError);
					ctrl.Focus();
					return false;
				}
				else
					if (panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnectionSource"))
					{
						strError = SetError(panelFilePreview, "errorNoConnectionSource", null, true);
						LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ERROR_NO_ODBC_SOURCE_CONNECTION);
						Validator.SetError(btnConnect, strError);
						btnConnect.Focus();
						return false;
					}
					else
						if (panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelNoTable"))
						{
							strError = SetError(panelFilePreview, "errorNoTable", null, true);
							LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ERROR_NO_ODBC_SOURCE_TABLE);
							Validator.SetError(cmbTable, strError);
							cmbTable.Focus();
							cmbTable.SelectAll();
							return false;
						}
			}

			// No problem found - return true
			return true;
		}

		#endregion

		#region BLL accessor methods/properties

		private bool Connected
		{
			get
			{
				return _connected;
			}
			set
			{
				_connected = value;
			}
		}

		private string DataSourceName
		{
			get
			{
				return _dataSourceName;
			}
			set
			{
				_dataSourceName = value;
			}
		}

		private string FileDataSourceName
		{
			get
			{
				return _fileDataSourceName;
			}
			set
			{
				_fileDataSourceName = value;
			}
		}

		private string TableName
		{
			get
			{
				return _tableName;
			}
			set
			{
				_tableName = value;
			}
		}

		/// <summary>
		/// Returns the base/friendly name of the imported data, if any, or an empty string otherwise.
		/// </summary>
		public override string DataName
		{
			get
			{
				// For a file DSN only the file name without extension is used; for example
				// C:\dsn\Sales.dsn with table Orders passes "Sales" and "Orders" to the format
				// string.
				return String.Format(GlobalFunctions.AssemblyResourceManager.GetString("nameODBCTable"),
					rdFileDSN.Checked ? Path.GetFileNameWithoutExtension(FileDataSourceName) : DataSourceName,
					TableName);
			}
		}

		private bool DSNListInitialized
		{
			get
			{
				return _dsnListInitialized;
			}
			set
			{
				_dsnListInitialized = value;
			}
		}

		/// <summary>
		/// A static property, so a value set by one panel instance applies to the next browse in
		/// any instance.
		/// </summary>
		private static bool SetFileDSNInitialFolder
		{
			get
			{
				return _bSetFileDSNInitialFolder;
			}
			set
			{
				_bSetFileDSNInitialFolder = value;
			}
		}

		#endregion

		#region Common property accessors implementation

		/// <summary>
		/// Returns the base name of the type/source of the import file.
		/// </summary>
		public override string SourceName
		{
			get
			{
				return GlobalFunctions.AssemblyResourceManager.GetString("sourceODBCDatabase");
			}
		}

		/// <summary>
		/// Returns an <c>Image</c> representing a transparent icon that is displayed in the source file selection list.
		/// </summary>
		public override Image DataImage
		{
			get
			{
				// The icon is read from the assembly's embedded resources on every call, and each
				// call returns a new Bitmap.
				return new Bitmap(GetType().Assembly.GetManifestResourceStream(Constants.cszODBCIcon));
			}
		}

		/// <summary>
		/// Returns a <see cref='ctlFilePreview'/> control clone representing the file preview.
		/// </summary>
		public override ctlFilePreview PreviewCtrlClone
		{
			get
			{
				// The clone receives the loader's current data, or null when there is no loader.
				ctlFilePreview ctlClone = (ctlFilePreview) panelFilePreview.Clone();
				ctlClone.Data = DataLoader != null ? DataLoader.Data : null;
				return ctlClone;
			}
		}

		/// <summary>
		/// Returns true if and only if there are source files to be imported in the current  session.
		/// </summary>
		public override bool LoadEnabled
		{
			get
			{
				// Both the import permission and database access must be present;
				// PostVisibleChanged checks the same two conditions to disable the panel.
				return Allowed && DataLoader.IsDatabaseEnabled();
			}
		}

		#endregion

		#region Event handler methods

		/// <summary>
		/// This method is called when visibility of this panel has changed.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Arguments (unused).</param>
		/// <remarks>It displays an error if DLL is not registered and fills the DSN list and disables the controls on demand,
		/// when the control is first displayed. If DLL is registered procedure <see cref='PostVisibleChanged'/> is called in
		/// order to intercept any exceptions raised during their method execution and show them to the user, as GUI controls
		/// cannot raise exceptions that can be caught further up the stack.</remarks>
		private void pnlImportODBC_VisibleChanged(object sender, EventArgs e)
		{
			// Continue only if panel is visible and DSN list was not initialized
			if (Visible && !DSNListInitialized)
			{
				// BeginInvoke runs PostVisibleChanged after the current visibility message has
				// been processed instead of inside this handler.
				BeginInvoke(new Utils.GUIUtil.NoParamMethod(PostVisibleChanged));
				// The flag is set at once, so hiding and showing the panel again before the queued
				// call runs does not queue a second call.
				DSNListInitialized = true;
			}
		}

		/// <summary>
		/// This method is called when the selected index of the user DSN combo has changed.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Arguments (unused).</param>
		private void cmbUserDSN_SelectedIndexChanged(object sender, EventArgs e)
		{
			// ResettingControls is held while code fills or selects combo items, so filling the
			// list does not count as a user choice.
			if (ResettingControls.Value)
				return;
			// Save DSN name
			DataSourceName = cmbUserDSN.Text;
			LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.SELECTED_USER_DSN_NAME, DataSourceName);
			// Any new DSN drops the connection and clears the table list and errors.
			SetControlsAfterEditing(); 
		}

		/// <summary>
		/// This method is called when the selected index of the system DSN combo has changed.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Arguments (unused).</param>
		private void cmbSystemDSN_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ResettingControls.Value)
				return;
			// Save DSN name
			DataSourceName = cmbSystemDSN.Text;
			LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.SELECTED_SYSTEM_DSN_NAME, DataSourceName);
			SetControlsAfterEditing(); 
		}

		/// <summary>
		/// This method is called when user tables to locate a file data source.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Arguments (unused).</param>
		private void btnBrowseForFile_Click(object sender, EventArgs e)
		{
			// The using block disposes the dialog whether the user confirms or cancels.
			using (OpenFileDialog dialogOpenFile = new OpenFileDialog())
			{
				LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.BROWSE_FOR_FILE_DSN);
				// When the flag is false, InitialDirectory is left unset and the dialog picks its
				// own starting folder.
				if (SetFileDSNInitialFolder)
					dialogOpenFile.InitialDirectory = Constants.csDSNDefaultPath;
				dialogOpenFile.Filter = GlobalFunctions.AssemblyResourceManager.GetString("filterDsnFiles");
				// The all-files entry is appended to the .dsn filter, so both choices appear in
				// the dialog.
				dialogOpenFile.Filter += GlobalFunctions.AllFilesFilter;
				if (dialogOpenFile.ShowDialog(ParentForm) == DialogResult.OK)
				{
					LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.SELECTED_FILE_DSN, dialogOpenFile.FileName);
					FileDataSourceName = txtFilePath.Text = dialogOpenFile.FileName;
					// The file's folder, with its closing separator, is compared with the default
					// folder; both sides are upper-cased, and the result decides where the next
					// dialog opens.
					SetFileDSNInitialFolder = (Path.GetDirectoryName(Path.GetFullPath(FileDataSourceName)) + Path.DirectorySeparatorChar).ToUpper() == Constants.csDSNDefaultPath.ToUpper();
					SetControlsAfterEditing();
					return;
				}
				// Only reached on Cancel, because the OK branch returns.
				LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.CANCELLED_FILE_DSN);
			}
		}
		#endregion

		#region Other event handler methods

		/// <summary>
		/// This method is called when user has selected the user DSN radio button.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Arguments (unused).</param>
		private void rdUserDSN_CheckedChanged(object sender, EventArgs e)
		{
			// Return if local search
			if (ResettingControls.Value)
				return;

			// Save DSN name and set subcontrols
			if (rdUserDSN.Checked)
			{
				// CheckedChanged fires for the button being cleared as well as the one being
				// checked; only the newly checked one acts, and it takes the name its combo
				// currently shows.
				DataSourceName = cmbUserDSN.Text;
				LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ODBC_OPTION_SELECTED, LoggerWrapper.LogText(LOGMESSAGE.ODBC_USER_DSN));
				SetControlsAfterEditing();
			}
		}

		/// <summary>
		/// This method is called when user has selected the system DSN radio button.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Arguments (unused).</param>
		private void rdSystemDSN_CheckedChanged(object sender, EventArgs e)
		{
			// Return if local search
			if (ResettingControls.Value)
				return;

			// Save DSN name and set subcontrols
			if (rdSystemDSN.Checked)
			{
				DataSourceName = cmbSystemDSN.Text;
				LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ODBC_OPTION_SELECTED, LoggerWrapper.LogText(LOGMESSAGE.ODBC_SYSTEM_DSN));
				SetControlsAfterEditing();
			}
		}

		/// <summary>
		/// This method is called when user has selected the file DSN radio button.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Arguments (unused).</param>
		private void rdFileDSN_CheckedChanged(object sender, EventArgs e)
		{
			// Return if local search
			if (ResettingControls.Value)
				return;

			// Save DSN name and set subcontrols
			if (rdFileDSN.Checked)
			{
				// FileDataSourceName is not changed here, so a file picked earlier is selected
				// again when the user returns to this option.
				LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ODBC_OPTION_SELECTED, LoggerWrapper.LogText(LOGMESSAGE.ODBC_FILE_DSN));
				SetControlsAfterEditing();
			}
		}

		/// <summary>
		/// This method is called when selection in table combo box has changed by clicking.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Arguments (unused).</param>
		private void cmbTable_PostponedSelectedIndexChanged(object sender, EventArgs e)
		{
			// Return if local search
			if (ResettingControls.Value)
				return;

			// Selecting a table from the list applies it at once, with the same checks as typing a
			// name.
			LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.SELECTED_ODBC_TABLE, cmbTable.Text);
			SetNewTable();
		}

		/// <summary>
		/// This method is called when table combo box has lost focus.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Arguments (unused).</param>
		private void cmbTable_Validating(object sender, CancelEventArgs e)
		{
			// A typed name is applied when focus leaves; e.Cancel is never set, so focus always
			// moves on.
			LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ENTERED_ODBC_TABLE, cmbTable.Text);
			SetNewTable();
		}

		/// <summary>
		/// This method is called when a key has been pressed while table combo box has focus.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Arguments (unused).</param>
		private void cmbTable_KeyPress(object sender,System.Windows.Forms.KeyPressEventArgs e)
		{
			// Any key clears the errors and marks the table as missing, so ValidateData reports it
			// until the edited name is accepted.
			Validator.SetError(GetDataSourceValidatedControl(), String.Empty);
			Validator.SetError(cmbTable, String.Empty);
			panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoTable");
		}

		/// <summary>
		/// This method is called when Escape was pressed while any control inside the compound editable combobox has focus.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Arguments (unused).</param>
		private void cmbTable_EscapeKey(object sender,EventArgs e)
		{
			// TableName holds the last accepted table, or an empty string, which brings back the
			// placeholder text.
			SetTableCombo(TableName);
		}		

		/// <summary>
		/// This method is called when user clicks the 'Connect' (or 'Disconnect') button.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Arguments (unused).</param>
		private void btnConnect_Click(object sender, EventArgs e)
		{
			// Connect to selected data source
			if (!Connected)
			{
				// These ids stay empty on a clean connect, and then the calls after the try clear
				// both error icons.
				string databaseErrorId = String.Empty;
				string connectionErrorId = String.Empty;
				// The schema error handler is attached only for this call; the catch handles every
				// Exception, so the removal after the try always runs.
				DataFileLoader.ImportErrorHandler handler = new DataFileLoader.ImportErrorHandler(DataLoader_ImportSchemaError); 
				DataLoader.ImportError += handler;
				try
				{
					using (new WaitCursor(ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("textWaitLoadSchema")))
					{
						// Adding items under ResettingControls keeps the table handlers from
						// firing; items are not cleared first because every disconnect already
						// empties the list.
						using (new BooleanHolder(ResettingControls))
						{
							// The loader returns the table names as an ArrayList, which is
							// converted to a string array for AddRange.
							cmbTable.Items.AddRange((string[]) ((ODBCLoader) DataLoader).LoadSchemaPreview(
								rdFileDSN.Checked, GetSelectedDataSource()).ToArray(typeof(string)));
						}
					}
					// An empty database still counts as connected, but the error goes on the
					// source control, so the user can disconnect and choose another source.
					if (cmbTable.Items.Count == 0)
					{
						databaseErrorId = SetError(panelFilePreview, "errorEmptySource", "panelEmptySource", true);
						LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ODBC_SOURCE_IS_EMPTY, GetSelectedDataSource());
					}
					else
					{
						LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ODBC_SOURCE_SCHEMA_LOADED, GetSelectedDataSource());
						panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoTable");
					}
					Connected = true;
				}
				catch (Exception)
				{
					// Set special errors, if any
					if (panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelErrorReadTables"))
					{
						// DataLoader_ImportSchemaError has already set the preview text before
						// this catch runs; a failure only in reading the tables keeps the panel
						// connected.
						databaseErrorId = GlobalFunctions.AssemblyResourceManager.GetString("errorReadTables");
						Connected = true;
					}
					else
					{
						// A connect failure leaves the panel disconnected and puts the error on
						// the Connect button.
						if (panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnectionSource"))
						{
							connectionErrorId = GlobalFunctions.AssemblyResourceManager.GetString("errorNoConnectionSource");
						}
					}
				}
				// Without this removal, later loads would call this handler a second time.
				DataLoader.ImportError -= handler;
				Validator.SetError(GetDataSourceValidatedControl(), databaseErrorId);
				Validator.SetError(btnConnect, connectionErrorId);
			}
			// Disconnect from selected data source
			else
			{
				// Disconnecting clears the error icons, shows the "not connected" preview text,
				// and then empties the table list.
				Validator.SetError(GetDataSourceValidatedControl(), String.Empty);
				Validator.SetError(cmbTable, String.Empty);
				LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ODBC_SOURCE_SCHEMA_UNLOADED, GetSelectedDataSource());
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnectionSource");
				SetDisconnected();
			}

			// Enable/disable controls
			EnableControls();
		}
		#endregion

		#region Other data methods

		/// <summary>
		/// Event handler for the <c>ODBCLoader.ImportError</c> event raised while loading the table list.
		/// </summary>
		/// <param name="error">Error code.</param>
		/// <param name="errorData">Error data.</param>
		/// <param name="e">Exception raised implicitly.</param>
		private void DataLoader_ImportSchemaError(DataParser.ERRORCODE error, String errorData, Exception e)
		{
			// The wait cursor is stopped before any message box is shown.
			WaitCursor.Stop();
			LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ERROR_LOADING_ODBC_TABLE_LIST, error, GetSelectedDataSource(), e.Message, e.StackTrace);

			// Show message based on error
			if (error == DataParser.ERRORCODE.IMPORTDATA_OPEN)
			{
				// A connect failure sets the text that btnConnect_Click maps to a Connect-button
				// error; any other code sets the read-tables text, which keeps the panel
				// connected.
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnectionSource");
				baseMessageBox.ShowError(ParentForm, (Mapper.ERRORCODE)error, AppStatus, String.Empty, e);
			}
			else
			{
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelErrorReadTables");
				baseMessageBox.Show(ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("errorReadTables"), 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Event handler for the <c>ODBCLoader.ImportError</c> event raised while loading table data.
		/// </summary>
		/// <param name="error">Error code.</param>
		/// <param name="errorData">Error data.</param>
		/// <param name="e">Exception raised implicitly.</param>
		private void DataLoader_ImportError(DataParser.ERRORCODE error, String errorData, Exception e)
		{
			// This handler is attached only while FillPreviewControl loads a table.
			WaitCursor.Stop();
			LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ERROR_LOADING_ODBC_TABLE, error, cmbTable.Text, 
				GetSelectedDataSource(), e.Message, e.StackTrace);

			// Show message based on error
			if (error == DataParser.ERRORCODE.IMPORTDATA_OPEN)
			{
				// SetNewTable checks for this text after a failed load and then disconnects.
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnectionSource");
			}
			// NoErrorMsg is held by SelectLoadedData, so a programmatic table selection fails
			// without showing a dialog.
			if (!NoErrorMsg.Value)
			{
				baseMessageBox.ShowError(ParentForm, (Mapper.ERRORCODE)error, AppStatus, String.Empty, e);
			}
		}
		#endregion

		#region Control availability methods
		/// <summary>
		/// Enables/disables controls based on connection state and selected data source type.
		/// </summary>
		private void EnableControls()
		{
			// Connect is enabled only when the selected source type has a non-empty name or path.
			btnConnect.Enabled = GetSelectedDataSource().Length > 0;
			btnConnect.Text = GlobalFunctions.AssemblyResourceManager.GetString(Connected ? "textButtonDisconnect" : "textButtonConnect");
			// The source group is locked while connected, so the source cannot change under an
			// open table list.
			grpDSN.Enabled = !Connected;
			rdUserDSN.Enabled = rdSystemDSN.Enabled = rdFileDSN.Enabled = grpDSN.Enabled;
			cmbUserDSN.Enabled = rdUserDSN.Enabled && rdUserDSN.Checked;
			cmbSystemDSN.Enabled = rdSystemDSN.Enabled && rdSystemDSN.Checked;
			txtFilePath.Enabled = btnBrowseForFile.Enabled = rdFileDSN.Enabled && rdFileDSN.Checked;
			// The table label and combo are usable only while connected.
			lblTable.Enabled =cmbTable.Enabled = Connected;
		}

		/// <summary>
		/// Disables all controls in this panel.
		/// </summary>
		private void DisablePanel()
		{
			// btnConnect and cmbTable are not touched here, so they keep the state EnableControls
			// last gave them.
			grpDSN.Enabled = rdUserDSN.Enabled = rdSystemDSN.Enabled = rdFileDSN.Enabled = cmbUserDSN.Enabled = 
				cmbSystemDSN.Enabled = txtFilePath.Enabled = btnBrowseForFile.Enabled = false;
		}
		#endregion

		#region Private file/technology methods
		/// <summary>
		/// Builds a file name from base locator and table name.
		/// </summary>
		/// <param name="source">Base locator.</param>
		/// <param name="table">Table name.</param>
		/// <returns>Flat file name.</returns>
		private string ConstructFileName(string source, string table)
		{
			// This key is stored in FileName and looked up in Files to find duplicates; with a
			// two-character NewLine, source Sales and table Orders give "ODBC\r\nSales\r\nOrders".
			return Constants.csODBCFileNamePrefix + Environment.NewLine + source + Environment.NewLine + table;
		}

		/// <summary>
		/// Decomposes a file name into base locator and table name.
		/// </summary>
		/// <param name="source">Flat file name.</param>
		/// <param name="dsn">Base locator.</param>
		/// <param name="table">Table name.</param>
		private void UnconstructFileName(string source, out string dsn, out string table)
		{
			// Splitting on each NewLine character leaves an empty item between \r and \n;
			// "ODBC\r\nSales\r\nOrders" gives ["ODBC", "", "Sales", "", "Orders"], so the DSN is
			// at index 2 and the table at index 4.
			string[] parts = source.Split(Environment.NewLine.ToCharArray());
			dsn = parts[2];
			table = parts[4];
		}

		/// <summary>
		/// Sets disconnected status.
		/// </summary>
		private void SetDisconnected()
		{
			// The flag is cleared before EnableControls so the controls reflect the disconnected
			// state.
			Connected = false;
			ResetTables();
			EnableControls();
		}

		/// <summary>
		/// Clears table combo box.
		/// </summary>
		private void ResetTables()
		{
			// Clearing the items under ResettingControls keeps the table handlers from treating
			// the cleared list as a new selection.
			using (new BooleanHolder(ResettingControls)) { cmbTable.Items.Clear(); }
			SetTableCombo(String.Empty);
		}

		/// <summary>
		/// Sets the given table name or a default value if it's empty.
		/// </summary>
		/// <param name="val">Table name to display, may be empty.</param>
		private void SetTableCombo(string val)
		{
			// An empty value shows the placeholder text from the panel's resources, but TableName
			// stays empty, so the placeholder is never treated as a table name.
			using (new BooleanHolder(ResettingControls))
				cmbTable.Text = val.Length > 0 ? val : new ResourceManager(typeof(pnlImportODBC)).GetString("cmbTable.Text");
		    TableName = val;
		}

		/// <summary>
		/// Returns list of all system or user DSNs.
		/// </summary>
		/// <param name="bSystem">May be System.</param>
		/// <returns>List of strings.</returns>
		private ArrayList GetDSNs(bool bSystem)
		{
			// Declare variables
			const short bufferSize = 1024;
			// The buffers hold up to 1024 characters; if the ODBC environment cannot be allocated,
			// the method returns an empty list.
			short sResult;
			short sDSNLength = 0, sDescriptionLength = 0;
			StringBuilder strbDSN, strbDescription;
			IntPtr env_hdl = IntPtr.Zero;

			// List of DSN's
			ArrayList DSNs = new ArrayList();
			
			// Allocate environment handle
			if (ODBC32.SQLAllocEnv(ref env_hdl) != ODBC32.SQL_ERROR)
			{
				// Scan DSNs
				bool bFirst = true;
				while (true)
				{
					// Create string buffers
					strbDSN = new StringBuilder(bufferSize);
					// New buffers are created on every pass, so each name starts from a clean
					// buffer.
					strbDescription = new StringBuilder(bufferSize);

					// Retrieve data source
					sResult = ODBC32.SQLDataSources(env_hdl, (bFirst ? (bSystem ? ODBC32.SQL_FETCH_FIRST_SYSTEM : 
						ODBC32.SQL_FETCH_FIRST_USER) : ODBC32.SQL_FETCH_NEXT), 
						strbDSN, bufferSize, ref sDSNLength, strbDescription, bufferSize, 
						ref sDescriptionLength);
					// The first call picks the system or user list; after that, SQL_FETCH_NEXT
					// continues the same list.
					bFirst = false;
					// Any result other than SQL_SUCCESS ends the scan, whether it is the end of
					// the list or an error.
					if (sResult != ODBC32.SQL_SUCCESS)
						break;

					// Build DSN list
					strbDSN.Length = sDSNLength;
					// The buffer was first cut to the length the driver reported, so only the name
					// itself is added.
					DSNs.Add(strbDSN.ToString());
				}

				// Free environment handle
				ODBC32.SQLFreeEnv(env_hdl);
			}

			// Return ArrayList of DSN's found
			return DSNs;
		}

		/// <summary>
		/// Clears error text/icon. Resets panel. Disables controls.
		/// </summary>
		private void SetControlsAfterEditing()
		{
			// Remove errors
			Validator.SetError(cmbUserDSN, String.Empty);
			// The errors on all three source controls are cleared, not only the active one.
			Validator.SetError(cmbSystemDSN, String.Empty);
			Validator.SetError(btnBrowseForFile, String.Empty);
			Validator.SetError(btnConnect, String.Empty);

			// Resetting panel avoids possible chaos, but the unexpected popups can be annoying
			panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString(GetSelectedDataSource() == String.Empty ? 
				"panelNoSource" : "panelNoConnectionSource");
			// Any change of source ends the connection and empties the table list.
			SetDisconnected();
		}

		/// <summary>
		/// Returns currently selected data source.
		/// </summary>
		/// <returns>User, system or file DSN.</returns>
		private string GetSelectedDataSource()
		{
			// This value serves as both the connection argument and the source part of the
			// duplicate-check key.
			return rdFileDSN.Checked ? FileDataSourceName : DataSourceName;
		}

		/// <summary>
		/// Returns control in current data source group selection.
		/// </summary>
		/// <returns>User, system or file control.</returns>
		private Control GetDataSourceValidatedControl()
		{
			// File DSN errors go on the browse button, because the path box is read-only.
			return rdUserDSN.Checked ? cmbUserDSN : (rdSystemDSN.Checked ? (Control) cmbSystemDSN : btnBrowseForFile);
		}

		/// <summary>
		/// Sets the file name and sets the file preview from newly selected table.
		/// </summary>
		private void SetNewTable()
		{
			// Clear errors
			Validator.SetError(GetDataSourceValidatedControl(), String.Empty);

			// Check presence in loaded files - error if duplicate, revert to loaded file if not already set and return
			string dupErrorId = String.Empty;
			// A table that is already loaded from the same source gets a duplicate error and no
			// preview; dupErrorId is set on cmbTable at the end, and an empty id clears the icon.
			if (Files.Contains(ConstructFileName(GetSelectedDataSource(), cmbTable.Text)))
			{
				// Set error id
				dupErrorId = SetError(panelFilePreview, "errorDuplicateTable", "panelDuplicateTable", true);
				LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.DUPLICATE_ODBC_TABLE, cmbTable.Text);
			}
			else
			{
				// An empty name clears the table and asks for one instead of trying to load it.
				if (cmbTable.Text.Length == 0)
				{
					SetTableCombo(String.Empty);
					panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoTable");
					LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.EMPTY_ODBC_TABLE);
				}
				else
				{
					// FillPreviewControl returns false on any load exception; the preview text set
					// by DataLoader_ImportError tells a lost connection apart from a bad table.
					if (!FillPreviewControl())
					{
						// An error has occurred
						if (panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnectionSource"))
						{
							// After a lost connection the panel disconnects, and the error goes on
							// Connect instead of on the table combo.
							SetDisconnected();
							Validator.SetError(btnConnect, GlobalFunctions.AssemblyResourceManager.GetString("errorNoConnectionSource"));
						}
						else
						{
							// The false argument differs from the other SetError calls in this
							// class, which pass true.
							dupErrorId = SetError(panelFilePreview, "errorWrongTable", "panelWrongTable", false);
							LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.WRONG_ODBC_TABLE, cmbTable.Text);
						}
					}
				}
			}

			// Set errors
			Validator.SetError(cmbTable, dupErrorId);
		}

		/// <summary>
		/// Reads all data defined by table and base locator to file preview control.
		/// </summary>
		/// <returns>True if successful.</returns>
		private bool FillPreviewControl()
		{
			bool bResult = true;
			using (FunctionProfiler profiler = new FunctionProfiler("pnlImportODBC::FillPreviewControl"))
			{
				// The handler reports load errors to the user and sets the preview text that
				// SetNewTable checks afterwards.
				DataFileLoader.ImportErrorHandler handler = new DataFileLoader.ImportErrorHandler(DataLoader_ImportError);
				DataLoader.ImportError += handler;
				try
				{
					// Fill in preview panel
					using (new WaitCursor(ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("textWaitLoadTable")))
					{
						// If LoadData throws, TableName, FileName and the OK status are not
						// updated, so they keep their previous values.
						panelFilePreview.Data = ((ODBCLoader) DataLoader).LoadData(rdFileDSN.Checked, GetSelectedDataSource(), cmbTable.Text);
					}
					// TableName and FileName change only after a successful load, so they always
					// refer to a table that was read.
					TableName = cmbTable.Text;
					FileName = ConstructFileName(GetSelectedDataSource(), TableName);
					panelFilePreview.FileStatus = ctlFilePreview.FileStatusEnum.StatusTableOk;
					LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ODBC_TABLE_LOADED, TableName);
				}
				catch (Exception)
				{
					// Return false
					bResult = false;
				}
				// The catch handles every Exception, so the handler is always removed before the
				// method returns.
				DataLoader.ImportError -= handler;
			}
			return bResult;
		}
		
		/// <summary>
		/// Writes the selected data source settings to the stream.
		/// </summary>
		protected override void LoadState(
		    IFormatter formatter, MemoryStream stream)
		{
			// Base state is written first; SaveState reads the base state first in the same way.
			base.LoadState(formatter, stream);

		    // The five values are written in a fixed order: user checked, system checked, DSN
		    // name, file checked, file path; SaveState reads them back in exactly this order.
		    formatter.Serialize(stream, rdUserDSN.Checked);
			formatter.Serialize(stream, rdSystemDSN.Checked);
			formatter.Serialize(stream, DataSourceName);
			formatter.Serialize(stream, rdFileDSN.Checked);
			formatter.Serialize(stream, FileDataSourceName);
		}

		/// <summary>
		/// Restores settings and sets RadioButton and DSN ComboBox items/data source. 
		/// Does not initialize properly if check or table set fails.
		/// </summary>
		protected override void SaveState(
		    IFormatter formatter, MemoryStream stream)
		{
			base.SaveState(formatter, stream);

			// Reads in the order LoadState writes; any change to one method must be made to the
			// other.
			bool userDSN = (bool) formatter.Deserialize(stream);
			bool systemDSN = (bool) formatter.Deserialize(stream);
			string dataSource = (string) formatter.Deserialize(stream);
			bool fileDSN = (bool) formatter.Deserialize(stream);
			string fileDataSource = (string) formatter.Deserialize(stream);

			// Log location
			string sourceType = userDSN ? 
				LoggerWrapper.LogText(LOGMESSAGE.ODBC_USER_DSN) : 
				(systemDSN ? LoggerWrapper.LogText(LOGMESSAGE.ODBC_SYSTEM_DSN) : 
				LoggerWrapper.LogText(LOGMESSAGE.ODBC_FILE_DSN));
			// Chooses the source name used only in the log messages below.
			string connection = fileDSN ? fileDataSource : dataSource;

			// Do not even initialize
			if ((userDSN && GetDSNs(false).IndexOf(dataSource) < 0) || 
				(systemDSN && GetDSNs(true).IndexOf(dataSource) < 0) ||
				(fileDSN && !File.Exists(fileDataSource)))
			{
				// The restore stops if the saved DSN is no longer listed or the .dsn file is
				// missing, and the panel is left untouched.
				LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.PREVIOUS_ODBC_DOES_NOT_EXIST, sourceType, connection);
				return;
			}
			// Check existence of table once the data source has been connected and initialized
			// This initiates all GUI settings and list of files, plus any DSN-based scheduled imports --
			// since table is also selected
			try
			{
				// Unlike btnConnect_Click, no ImportError handler is attached here; failures are
				// only logged by the catch below.
				using (new WaitCursor(ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("textWaitLoadSchema")))
				{
					using (new BooleanHolder(ResettingControls))
					{
						// Items are added under ResettingControls so the table handlers do not run
						// during the restore.
						cmbTable.Items.AddRange((string[]) ((ODBCLoader) DataLoader).LoadSchemaPreview(
							fileDSN, fileDSN ? fileDataSource : dataSource).ToArray(typeof(string)));
					}
				}
				// An empty table list stops the restore before the panel is marked connected.
				if (cmbTable.Items.Count == 0)
				{
					LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.PREVIOUS_ODBC_IS_EMPTY, sourceType, connection);
					return;
				}
			}
			catch (Exception e)
			{
				// The inner exception's message is logged when there is one, otherwise the outer
				// message.
				LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.PREVIOUS_ODBC_CANNOT_CONNECT, sourceType, connection,
					e.InnerException != null ? e.InnerException.Message : e.Message);
				return;
			}
			LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.PREVIOUS_ODBC_IS_LOADED, sourceType, connection);

			// Enable controls
			panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoTable");
			// The panel is connected but no table is selected, so the preview asks for one.
			Connected = true;

			// Select controls
			using (new BooleanHolder(ResettingControls))
			{
				// Set DSN source appropriately
				rdUserDSN.Checked = userDSN;
				// The radios are set under ResettingControls so their handlers do not drop the
				// connection that was just made.
				rdSystemDSN.Checked = systemDSN;
				DataSourceName = dataSource;
				rdFileDSN.Checked = fileDSN;
				if (fileDSN)
					FileDataSourceName = txtFilePath.Text = fileDataSource;
			}
			// The DSN combos are not selected here; PostVisibleChanged later selects
			// DataSourceName in the combo of the checked radio.
			EnableControls();
		}

		/// <summary>
		/// Displays not allowed/not configured/registered messages and sets error icons.
		/// </summary>
		private void PostVisibleChanged()
		{
			// Import must be allowed
			if (!Allowed)
			{
				// Without permission the source controls are disabled and the DSN lists are never
				// filled.
				DisablePanel();
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNotLicensedToUse");
				LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ERROR_ODBC_NO_LICENSE_TO_USE);
				baseMessageBox.Show(ParentForm, String.Format(GlobalFunctions.AssemblyResourceManager.GetString("errorNotLicensedToUse"), 
					GlobalFunctions.AssemblyResourceManager.GetString("errorODBC")), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Database must be enabled (dll is registered)
			if (!DataLoader.IsDatabaseEnabled())
			{
				// Checked after permission; when database access is missing, the panel is disabled
				// the same way with a different message.
				DisablePanel();
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoDatabaseAccess");
				LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ERROR_ODBC_MDAC_NOT_INSTALLED);
				baseMessageBox.Show(ParentForm, String.Format(GlobalFunctions.AssemblyResourceManager.GetString("errorMDACNotInstalled"), 
					GlobalFunctions.AssemblyResourceManager.GetString("errorODBC")), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
            
			// Set selection controls
			using (new BooleanHolder(ResettingControls))
			{
				// Set system DSN's
				cmbSystemDSN.Items.Clear();
				// GetDSNs fetches a fresh list on every call, and ArrayList.Reverse reverses it in
				// place.
				ArrayList system = GetDSNs(true);
				system.Reverse();	// Regardless: SQLDataSources returns concatenated in wrong order (?!). I must invert the list
				cmbSystemDSN.Items.AddRange(((string[]) system.ToArray(typeof(string))));

				// Set user DSN's
				cmbUserDSN.Items.Clear();
				// The user list is reversed the same way as the system list, so both combos use
				// the same order.
				ArrayList user = GetDSNs(false);
				user.Reverse();
				// When a name was restored earlier, it is selected in the combo; if it is no
				// longer listed, IndexOf gives -1 and the selection is cleared.
				cmbUserDSN.Items.AddRange(((string[]) user.ToArray(typeof(string))));
				
				// Check existing DSN
				if (DataSourceName != String.Empty)
				{
					// Select DSN based on browse directory status
					if (rdUserDSN.Checked)
						cmbUserDSN.SelectedIndex = cmbUserDSN.Items.IndexOf(DataSourceName);
					else
						cmbSystemDSN.SelectedIndex = cmbSystemDSN.Items.IndexOf(DataSourceName);
				}
			}
		}
		#endregion
		
		#region Interface ILoadSource methods
		/// <summary>
		/// Sets RadioButton and DSN ComboBox items/data source and highlights require input. 
		/// Does not initialize properly if check or table set fails.
		/// </summary>
		public override void SelectLoadedData(string source)
		{
			// Return if not enabled
			if (!LoadEnabled)
				return;

			// Parse source
			string locator, table;
			// The source string is a key built by ConstructFileName, split back into its DSN and
			// table parts.
			UnconstructFileName(source, out locator, out table);

			// Set lookup for current base locator and table
			if (Connected && GetSelectedDataSource().ToUpper() == locator.ToUpper() && cmbTable.FindStringExact(table) >= 0)
			{
				SetTableCombo(table);
				// This only runs when the panel is already connected to the same source (ignoring
				// case) and the table is in the list; otherwise the call does nothing.
				using (new BooleanHolder(NoErrorMsg))
				{
					SetNewTable();
				}
			}
		}
		#endregion
	}
}
