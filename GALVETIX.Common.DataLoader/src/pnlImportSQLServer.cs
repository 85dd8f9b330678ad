/*
 * Runs a panel that imports one table from a SQL Server database: the user picks a server, a login
 * mode and credentials, connects, then picks a database and a table and sees a preview of the
 * rows. The combo-box event handlers all go through a few setters (SetNewServer, SetNewDatabase,
 * SetNewTable), and each of those resets everything below its level before loading the next list
 * from the SQLServerLoader. Control state lives in ServerName, DatabaseName, TableName and
 * Connected, while PreviewErrorText doubles as a status code: error handlers set it, and later
 * branches compare it against resource strings to decide which control gets the validation error.
 * Programmatic edits are wrapped in a BooleanHolder on ResettingControls, so the handlers that
 * check ResettingControls.Value ignore them. LoadState writes the last connection to a stream and
 * SaveState reads it back in the same order and tries to reconnect.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using GALVETIX.Common.DataParser;
using GALVETIX.Common.GUI;
using GALVETIX.Common.GUI.Controls;
using GALVETIX.Common.GUI.Dialogs;
using GALVETIX.Common.Logger.Logging.Helpers;
using GALVETIX.Common.Mapper;
using GALVETIX.Common.Utils;

#endregion

namespace GALVETIX.Common.DataLoader
{
	public class pnlImportSQLServer : pnlImportBase
	{
		private ctlFilePreview panelFilePreview;
		protected System.Windows.Forms.Label lblPath;
		private baseComboBoxWithEditableValue cmbServer;
		private System.Windows.Forms.GroupBox grpSecurity;
		private System.Windows.Forms.RadioButton rdWindows;
		private System.Windows.Forms.RadioButton rdSQLServer;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.TextBox txtUserPassword;
		private System.Windows.Forms.Label lblUserPassword;
		private baseComboBoxWithEditableValue cmbDatabase;
		protected System.Windows.Forms.Label lblDatabase;
		protected System.Windows.Forms.Label lblTable;
		private baseButton btnConnect;
		private baseComboBoxWithEditableValue cmbTable;
		private System.Windows.Forms.Label lblUser;

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(pnlImportSQLServer));
			this.panelFilePreview = new GALVETIX.Common.GUI.Controls.ctlFilePreview();
			this.lblPath = new System.Windows.Forms.Label();
			this.cmbServer = new GALVETIX.Common.GUI.Controls.baseComboBoxWithEditableValue();
			this.grpSecurity = new System.Windows.Forms.GroupBox();
			this.lblUser = new System.Windows.Forms.Label();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.txtUserPassword = new System.Windows.Forms.TextBox();
			this.lblUserPassword = new System.Windows.Forms.Label();
			this.rdSQLServer = new System.Windows.Forms.RadioButton();
			this.rdWindows = new System.Windows.Forms.RadioButton();
			this.cmbDatabase = new GALVETIX.Common.GUI.Controls.baseComboBoxWithEditableValue();
			this.lblDatabase = new System.Windows.Forms.Label();
			this.cmbTable = new GALVETIX.Common.GUI.Controls.baseComboBoxWithEditableValue();
			this.lblTable = new System.Windows.Forms.Label();
			this.btnConnect = new GALVETIX.Common.GUI.Controls.baseButton();
			this.grpSecurity.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelFilePreview
			// 
			this.panelFilePreview.AccessibleDescription = ((string)(resources.GetObject("panelFilePreview.AccessibleDescription")));
			this.panelFilePreview.AccessibleName = ((string)(resources.GetObject("panelFilePreview.AccessibleName")));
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
			// lblPath
			// 
			this.lblPath.AccessibleDescription = ((string)(resources.GetObject("lblPath.AccessibleDescription")));
			this.lblPath.AccessibleName = ((string)(resources.GetObject("lblPath.AccessibleName")));
			this.lblPath.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblPath.Anchor")));
			this.lblPath.AutoSize = ((bool)(resources.GetObject("lblPath.AutoSize")));
			this.lblPath.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblPath.Dock")));
			this.lblPath.Enabled = ((bool)(resources.GetObject("lblPath.Enabled")));
			this.lblPath.Font = ((System.Drawing.Font)(resources.GetObject("lblPath.Font")));
			this.lblPath.Image = ((System.Drawing.Image)(resources.GetObject("lblPath.Image")));
			this.lblPath.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPath.ImageAlign")));
			this.lblPath.ImageIndex = ((int)(resources.GetObject("lblPath.ImageIndex")));
			this.lblPath.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblPath.ImeMode")));
			this.lblPath.Location = ((System.Drawing.Point)(resources.GetObject("lblPath.Location")));
			this.lblPath.Name = "lblPath";
			this.lblPath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblPath.RightToLeft")));
			this.lblPath.Size = ((System.Drawing.Size)(resources.GetObject("lblPath.Size")));
			this.lblPath.TabIndex = ((int)(resources.GetObject("lblPath.TabIndex")));
			this.lblPath.Text = resources.GetString("lblPath.Text");
			this.lblPath.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPath.TextAlign")));
			this.lblPath.Visible = ((bool)(resources.GetObject("lblPath.Visible")));
			// 
			// cmbServer
			// 
			this.cmbServer.AccessibleDescription = ((string)(resources.GetObject("cmbServer.AccessibleDescription")));
			this.cmbServer.AccessibleName = ((string)(resources.GetObject("cmbServer.AccessibleName")));
			this.cmbServer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbServer.Anchor")));
			this.cmbServer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbServer.BackgroundImage")));
			this.cmbServer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbServer.Dock")));
			this.cmbServer.Enabled = ((bool)(resources.GetObject("cmbServer.Enabled")));
			this.cmbServer.Font = ((System.Drawing.Font)(resources.GetObject("cmbServer.Font")));
			this.cmbServer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbServer.ImeMode")));
			this.cmbServer.IntegralHeight = ((bool)(resources.GetObject("cmbServer.IntegralHeight")));
			this.cmbServer.ItemHeight = ((int)(resources.GetObject("cmbServer.ItemHeight")));
			this.cmbServer.Location = ((System.Drawing.Point)(resources.GetObject("cmbServer.Location")));
			this.cmbServer.MaxDropDownItems = ((int)(resources.GetObject("cmbServer.MaxDropDownItems")));
			this.cmbServer.MaxLength = ((int)(resources.GetObject("cmbServer.MaxLength")));
			this.cmbServer.Name = "cmbServer";
			this.cmbServer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbServer.RightToLeft")));
			this.cmbServer.Size = ((System.Drawing.Size)(resources.GetObject("cmbServer.Size")));
			this.cmbServer.TabIndex = ((int)(resources.GetObject("cmbServer.TabIndex")));
			this.cmbServer.Text = resources.GetString("cmbServer.Text");
			this.cmbServer.Visible = ((bool)(resources.GetObject("cmbServer.Visible")));
			this.cmbServer.DropDown += new System.EventHandler(this.cmbServer_DropDown);
			this.cmbServer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbServer_KeyPress);
			this.cmbServer.Validating += new System.ComponentModel.CancelEventHandler(this.cmbServer_Validating);
			this.cmbServer.PostponedSelectedIndexChanged += new System.EventHandler(this.cmbServer_PostponedSelectedIndexChanged);
			this.cmbServer.TextChanged += new System.EventHandler(this.cmbServer_TextChanged);
			// 
			// grpSecurity
			// 
			this.grpSecurity.AccessibleDescription = ((string)(resources.GetObject("grpSecurity.AccessibleDescription")));
			this.grpSecurity.AccessibleName = ((string)(resources.GetObject("grpSecurity.AccessibleName")));
			this.grpSecurity.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpSecurity.Anchor")));
			this.grpSecurity.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpSecurity.BackgroundImage")));
			this.grpSecurity.Controls.Add(this.lblUser);
			this.grpSecurity.Controls.Add(this.txtUser);
			this.grpSecurity.Controls.Add(this.txtUserPassword);
			this.grpSecurity.Controls.Add(this.lblUserPassword);
			this.grpSecurity.Controls.Add(this.rdSQLServer);
			this.grpSecurity.Controls.Add(this.rdWindows);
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
			// lblUser
			// 
			this.lblUser.AccessibleDescription = ((string)(resources.GetObject("lblUser.AccessibleDescription")));
			this.lblUser.AccessibleName = ((string)(resources.GetObject("lblUser.AccessibleName")));
			this.lblUser.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblUser.Anchor")));
			this.lblUser.AutoSize = ((bool)(resources.GetObject("lblUser.AutoSize")));
			this.lblUser.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblUser.Dock")));
			this.lblUser.Enabled = ((bool)(resources.GetObject("lblUser.Enabled")));
			this.lblUser.Font = ((System.Drawing.Font)(resources.GetObject("lblUser.Font")));
			this.lblUser.Image = ((System.Drawing.Image)(resources.GetObject("lblUser.Image")));
			this.lblUser.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblUser.ImageAlign")));
			this.lblUser.ImageIndex = ((int)(resources.GetObject("lblUser.ImageIndex")));
			this.lblUser.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblUser.ImeMode")));
			this.lblUser.Location = ((System.Drawing.Point)(resources.GetObject("lblUser.Location")));
			this.lblUser.Name = "lblUser";
			this.lblUser.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblUser.RightToLeft")));
			this.lblUser.Size = ((System.Drawing.Size)(resources.GetObject("lblUser.Size")));
			this.lblUser.TabIndex = ((int)(resources.GetObject("lblUser.TabIndex")));
			this.lblUser.Text = resources.GetString("lblUser.Text");
			this.lblUser.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblUser.TextAlign")));
			this.lblUser.Visible = ((bool)(resources.GetObject("lblUser.Visible")));
			// 
			// txtUser
			// 
			this.txtUser.AccessibleDescription = ((string)(resources.GetObject("txtUser.AccessibleDescription")));
			this.txtUser.AccessibleName = ((string)(resources.GetObject("txtUser.AccessibleName")));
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
			// txtUserPassword
			// 
			this.txtUserPassword.AccessibleDescription = ((string)(resources.GetObject("txtUserPassword.AccessibleDescription")));
			this.txtUserPassword.AccessibleName = ((string)(resources.GetObject("txtUserPassword.AccessibleName")));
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
			// lblUserPassword
			// 
			this.lblUserPassword.AccessibleDescription = ((string)(resources.GetObject("lblUserPassword.AccessibleDescription")));
			this.lblUserPassword.AccessibleName = ((string)(resources.GetObject("lblUserPassword.AccessibleName")));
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
			// rdSQLServer
			// 
			this.rdSQLServer.AccessibleDescription = ((string)(resources.GetObject("rdSQLServer.AccessibleDescription")));
			this.rdSQLServer.AccessibleName = ((string)(resources.GetObject("rdSQLServer.AccessibleName")));
			this.rdSQLServer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rdSQLServer.Anchor")));
			this.rdSQLServer.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rdSQLServer.Appearance")));
			this.rdSQLServer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdSQLServer.BackgroundImage")));
			this.rdSQLServer.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdSQLServer.CheckAlign")));
			this.rdSQLServer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rdSQLServer.Dock")));
			this.rdSQLServer.Enabled = ((bool)(resources.GetObject("rdSQLServer.Enabled")));
			this.rdSQLServer.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rdSQLServer.FlatStyle")));
			this.rdSQLServer.Font = ((System.Drawing.Font)(resources.GetObject("rdSQLServer.Font")));
			this.rdSQLServer.Image = ((System.Drawing.Image)(resources.GetObject("rdSQLServer.Image")));
			this.rdSQLServer.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdSQLServer.ImageAlign")));
			this.rdSQLServer.ImageIndex = ((int)(resources.GetObject("rdSQLServer.ImageIndex")));
			this.rdSQLServer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rdSQLServer.ImeMode")));
			this.rdSQLServer.Location = ((System.Drawing.Point)(resources.GetObject("rdSQLServer.Location")));
			this.rdSQLServer.Name = "rdSQLServer";
			this.rdSQLServer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rdSQLServer.RightToLeft")));
			this.rdSQLServer.Size = ((System.Drawing.Size)(resources.GetObject("rdSQLServer.Size")));
			this.rdSQLServer.TabIndex = ((int)(resources.GetObject("rdSQLServer.TabIndex")));
			this.rdSQLServer.Text = resources.GetString("rdSQLServer.Text");
			this.rdSQLServer.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdSQLServer.TextAlign")));
			this.rdSQLServer.Visible = ((bool)(resources.GetObject("rdSQLServer.Visible")));
			// 
			// rdWindows
			// 
			this.rdWindows.AccessibleDescription = ((string)(resources.GetObject("rdWindows.AccessibleDescription")));
			this.rdWindows.AccessibleName = ((string)(resources.GetObject("rdWindows.AccessibleName")));
			this.rdWindows.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rdWindows.Anchor")));
			this.rdWindows.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rdWindows.Appearance")));
			this.rdWindows.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdWindows.BackgroundImage")));
			this.rdWindows.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdWindows.CheckAlign")));
			this.rdWindows.Checked = true;
			this.rdWindows.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rdWindows.Dock")));
			this.rdWindows.Enabled = ((bool)(resources.GetObject("rdWindows.Enabled")));
			this.rdWindows.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rdWindows.FlatStyle")));
			this.rdWindows.Font = ((System.Drawing.Font)(resources.GetObject("rdWindows.Font")));
			this.rdWindows.Image = ((System.Drawing.Image)(resources.GetObject("rdWindows.Image")));
			this.rdWindows.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdWindows.ImageAlign")));
			this.rdWindows.ImageIndex = ((int)(resources.GetObject("rdWindows.ImageIndex")));
			this.rdWindows.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rdWindows.ImeMode")));
			this.rdWindows.Location = ((System.Drawing.Point)(resources.GetObject("rdWindows.Location")));
			this.rdWindows.Name = "rdWindows";
			this.rdWindows.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rdWindows.RightToLeft")));
			this.rdWindows.Size = ((System.Drawing.Size)(resources.GetObject("rdWindows.Size")));
			this.rdWindows.TabIndex = ((int)(resources.GetObject("rdWindows.TabIndex")));
			this.rdWindows.TabStop = true;
			this.rdWindows.Text = resources.GetString("rdWindows.Text");
			this.rdWindows.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdWindows.TextAlign")));
			this.rdWindows.Visible = ((bool)(resources.GetObject("rdWindows.Visible")));
			this.rdWindows.CheckedChanged += new System.EventHandler(this.SecurityOption_CheckedChanged);
			// 
			// cmbDatabase
			// 
			this.cmbDatabase.AccessibleDescription = ((string)(resources.GetObject("cmbDatabase.AccessibleDescription")));
			this.cmbDatabase.AccessibleName = ((string)(resources.GetObject("cmbDatabase.AccessibleName")));
			this.cmbDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbDatabase.Anchor")));
			this.cmbDatabase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbDatabase.BackgroundImage")));
			this.cmbDatabase.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbDatabase.Dock")));
			this.cmbDatabase.Enabled = ((bool)(resources.GetObject("cmbDatabase.Enabled")));
			this.cmbDatabase.Font = ((System.Drawing.Font)(resources.GetObject("cmbDatabase.Font")));
			this.cmbDatabase.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbDatabase.ImeMode")));
			this.cmbDatabase.IntegralHeight = ((bool)(resources.GetObject("cmbDatabase.IntegralHeight")));
			this.cmbDatabase.ItemHeight = ((int)(resources.GetObject("cmbDatabase.ItemHeight")));
			this.cmbDatabase.Location = ((System.Drawing.Point)(resources.GetObject("cmbDatabase.Location")));
			this.cmbDatabase.MaxDropDownItems = ((int)(resources.GetObject("cmbDatabase.MaxDropDownItems")));
			this.cmbDatabase.MaxLength = ((int)(resources.GetObject("cmbDatabase.MaxLength")));
			this.cmbDatabase.Name = "cmbDatabase";
			this.cmbDatabase.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbDatabase.RightToLeft")));
			this.cmbDatabase.Size = ((System.Drawing.Size)(resources.GetObject("cmbDatabase.Size")));
			this.cmbDatabase.TabIndex = ((int)(resources.GetObject("cmbDatabase.TabIndex")));
			this.cmbDatabase.Text = resources.GetString("cmbDatabase.Text");
			this.cmbDatabase.Visible = ((bool)(resources.GetObject("cmbDatabase.Visible")));
			this.cmbDatabase.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbDatabase_KeyPress);
			this.cmbDatabase.Validating += new System.ComponentModel.CancelEventHandler(this.cmbDatabase_Validating);
			this.cmbDatabase.PostponedSelectedIndexChanged += new System.EventHandler(this.cmbDatabase_PostponedSelectedIndexChanged);
			// 
			// lblDatabase
			// 
			this.lblDatabase.AccessibleDescription = ((string)(resources.GetObject("lblDatabase.AccessibleDescription")));
			this.lblDatabase.AccessibleName = ((string)(resources.GetObject("lblDatabase.AccessibleName")));
			this.lblDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDatabase.Anchor")));
			this.lblDatabase.AutoSize = ((bool)(resources.GetObject("lblDatabase.AutoSize")));
			this.lblDatabase.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDatabase.Dock")));
			this.lblDatabase.Enabled = ((bool)(resources.GetObject("lblDatabase.Enabled")));
			this.lblDatabase.Font = ((System.Drawing.Font)(resources.GetObject("lblDatabase.Font")));
			this.lblDatabase.Image = ((System.Drawing.Image)(resources.GetObject("lblDatabase.Image")));
			this.lblDatabase.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDatabase.ImageAlign")));
			this.lblDatabase.ImageIndex = ((int)(resources.GetObject("lblDatabase.ImageIndex")));
			this.lblDatabase.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDatabase.ImeMode")));
			this.lblDatabase.Location = ((System.Drawing.Point)(resources.GetObject("lblDatabase.Location")));
			this.lblDatabase.Name = "lblDatabase";
			this.lblDatabase.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDatabase.RightToLeft")));
			this.lblDatabase.Size = ((System.Drawing.Size)(resources.GetObject("lblDatabase.Size")));
			this.lblDatabase.TabIndex = ((int)(resources.GetObject("lblDatabase.TabIndex")));
			this.lblDatabase.Text = resources.GetString("lblDatabase.Text");
			this.lblDatabase.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDatabase.TextAlign")));
			this.lblDatabase.Visible = ((bool)(resources.GetObject("lblDatabase.Visible")));
			// 
			// cmbTable
			// 
			this.cmbTable.AccessibleDescription = ((string)(resources.GetObject("cmbTable.AccessibleDescription")));
			this.cmbTable.AccessibleName = ((string)(resources.GetObject("cmbTable.AccessibleName")));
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
			this.cmbTable.TabIndex = ((int)(resources.GetObject("cmbTable.TabIndex")));
			this.cmbTable.Text = resources.GetString("cmbTable.Text");
			this.cmbTable.Visible = ((bool)(resources.GetObject("cmbTable.Visible")));
			this.cmbTable.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbTable_KeyPress);
			this.cmbTable.Validating += new System.ComponentModel.CancelEventHandler(this.cmbTable_Validating);
			this.cmbTable.PostponedSelectedIndexChanged += new System.EventHandler(this.cmbTable_PostponedSelectedIndexChanged);
			// 
			// lblTable
			// 
			this.lblTable.AccessibleDescription = ((string)(resources.GetObject("lblTable.AccessibleDescription")));
			this.lblTable.AccessibleName = ((string)(resources.GetObject("lblTable.AccessibleName")));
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
			// btnConnect
			// 
			this.btnConnect.AccessibleDescription = ((string)(resources.GetObject("btnConnect.AccessibleDescription")));
			this.btnConnect.AccessibleName = ((string)(resources.GetObject("btnConnect.AccessibleName")));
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
			// pnlImportSQLServer
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.btnConnect);
			this.Controls.Add(this.cmbTable);
			this.Controls.Add(this.lblTable);
			this.Controls.Add(this.cmbDatabase);
			this.Controls.Add(this.lblDatabase);
			this.Controls.Add(this.grpSecurity);
			this.Controls.Add(this.cmbServer);
			this.Controls.Add(this.lblPath);
			this.Controls.Add(this.panelFilePreview);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "pnlImportSQLServer";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.VisibleChanged += new System.EventHandler(this.pnlImportSQLServer_VisibleChanged);
			this.grpSecurity.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// True between a successful Connect and the next disconnect or reset; it selects which
		/// branch btnConnect_Click takes and enables the database combo.
		/// </summary>
		private bool _connected = false;
		/// <summary>
		/// Set once in PostVisibleChanged from the loader; when true the combos are filled with
		/// server, database and table lists, and when false names are only checked with Ping calls
		/// and import uses ImportDataNoDDL.
		/// </summary>
		private bool _browsing = false;
		private string _tableName = string.Empty;
		/// <summary>
		/// The last server and database are only set by SaveState under SQL Server login, so that a
		/// later Connect to the same server can reopen that database.
		/// </summary>
		private string _lastDatabaseName = string.Empty;
		private string _databaseName = string.Empty;
		private string _lastServerName = string.Empty;
		private string _serverName = string.Empty;
		/// <summary>
		/// Guards pnlImportSQLServer_VisibleChanged so that the start-up checks in
		/// PostVisibleChanged are queued only on the first time the panel is shown.
		/// </summary>
		private bool _firstVisible = false;
		/// <summary>
		/// Makes the server list load only on the first drop-down, since enumerating servers is
		/// slow.
		/// </summary>
		private bool _serverListInitialized = false;

		public pnlImportSQLServer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// Every later cast of DataLoader to SQLServerLoader depends on this assignment.
			_dataLoader = new SQLServerLoader();
			
			//
			// panelFilePreview
			//
			panelFilePreview.PreviewLabel = GlobalFunctions.AssemblyResourceManager.GetString("labelPreviewTable");
			// The preview starts in the no-server state; ValidateData maps this exact text to an
			// error on cmbServer.
			panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoServer");
			
			//
			// Register Events that trigger editing.
			//
			cmbServer.EscapeKey+=new EventHandler(cmbServer_EscapeKey);
			// Escape in a combo restores the value last committed to ServerName, DatabaseName or
			// TableName.
			cmbDatabase.EscapeKey+=new EventHandler(cmbDatabase_EscapeKey);
			cmbTable.EscapeKey+=new EventHandler(cmbTable_EscapeKey);
			
			//
			// Finalize with an enable controls
			//
			EnableControls();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing is true; the base class is
			// called in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Overrides
		public override string SourceName
		{
			get
			{
				return GlobalFunctions.AssemblyResourceManager.GetString("sourceSQLServerDatabase");
			}
		}

		public override System.Drawing.Image DataImage
		{
			get
			{
				// Reads the icon embedded in this assembly under its full manifest name; a renamed
				// namespace or folder makes the stream null.
				return new Bitmap(this.GetType().Assembly.GetManifestResourceStream(Constants.cszSQLServerIcon));
			}
		}

		public override ctlFilePreview PreviewCtrlClone
		{
			get
			{
				// The clone gets the loader's current Data so the copy shows the same rows as the
				// live preview.
				ctlFilePreview preview = (ctlFilePreview) panelFilePreview.Clone();
				preview.Data= (DataLoader!=null)?DataLoader.Data:null;
				return preview;
			}
		}

		public override string DataName
		{
			get
			{
				// The format string takes the server, database and table in that order as
				// arguments 0, 1 and 2.
				return string.Format( GlobalFunctions.AssemblyResourceManager.GetString("nameSQLServerTable"),
					ServerName, DatabaseName, TableName);
			}
		}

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

		private bool BrowsingEnabled
		{
			get
			{
				return _browsing;
			}
			set
			{
				_browsing = value;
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

		private string DatabaseName
		{
			get
			{
				return _databaseName;
			}
			set
			{
				_databaseName = value;
			}
		}

		private string ServerName
		{
			get
			{
				return _serverName;
			}
			set
			{
				_serverName = value;
			}
		}

		private bool MadeVisibleFirstTime
		{
			get
			{
				return _firstVisible;
			}
			set
			{
				_firstVisible = value;
			}
		}

		private bool ServerListInitialized
		{
			get
			{
				return _serverListInitialized;
			}
			set
			{
				_serverListInitialized = value;
			}
		}

		public override bool LoadEnabled
		{
			get
			{
				// Import is possible only when the panel is allowed and the loader reports
				// database access.
				return Allowed && DataLoader.IsDatabaseEnabled();
			}
		}

		public override void LogBeginImport()
		{
			// Logs the same three names, table then database then server, that LogEndImport uses.
			LoggerWrapper.LogScarce(pnlImportBase.Logger, LOGMESSAGE.IMPORTING_SQLSERVER_TABLE, TableName, DatabaseName, ServerName);
		}

		public override void LogEndImport( bool bSuccess)
		{
			LoggerWrapper.LogScarce(pnlImportBase.Logger, bSuccess?LOGMESSAGE.SQLSERVER_TABLE_SUCCESSFULLY_IMPORTED:LOGMESSAGE.SQLSERVER_TABLE_IMPORT_CANCELLED, TableName, DatabaseName, ServerName);
		}

		public override bool ImportData()
		{
			try
			{
				// With browsing the loader imports with the schema (DDL) it read; without browsing
				// ImportDataNoDDL is used. Under Windows login the user and password are passed as
				// null.
				if (BrowsingEnabled)
				{
					return ((SQLServerLoader)DataLoader).ImportData( ServerName, 
						rdSQLServer.Checked?txtUser.Text:null,
						rdSQLServer.Checked?txtUserPassword.Text:null,
						DatabaseName, TableName);
				}
				else
				{
					return ((SQLServerLoader)DataLoader).ImportDataNoDDL( ServerName,
						rdSQLServer.Checked?txtUser.Text:null,
						rdSQLServer.Checked?txtUserPassword.Text:null,
						DatabaseName, TableName);
				}
			}
			catch(Exception e)
			{
				// On failure the panel drops the connection and clears the lists, marks the server
				// combo, and rethrows so the caller still sees the exception.
				SetDisconnected();

				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelErrorRead");
				Validator.SetError(cmbServer, GlobalFunctions.AssemblyResourceManager.GetString("errorReadFile"));
				throw(e);
			}
		}

		public override bool ValidateData()
		{
			// Errors are checked from the top of the chain down (server, connect button, database,
			// table), so the user is sent to the first broken step.
			if(!base.ValidateData())
				return false;

			string sError;

			sError = Validator.GetError(cmbServer);
			if(sError.Length>0)
			{
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_SQL_SERVER_NOT_VALID);
				baseMessageBox.Show(ParentForm, sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				cmbServer.Focus();
				cmbServer.SelectAll();
				return false;
			}
			sError = Validator.GetError(btnConnect);
			if(sError.Length>0)
			{
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_NO_SQL_SERVER_CONNECTION);
				baseMessageBox.Show(ParentForm, sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				btnConnect.Focus();
				return false;
			}
			sError = Validator.GetError(cmbDatabase);
			if(sError.Length>0)
			{
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_SQL_SERVER_DATABASE_NOT_VALID);
				baseMessageBox.Show(ParentForm, sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				cmbDatabase.Focus();
				cmbDatabase.SelectAll();
				return false;
			}
			sError = Validator.GetError(cmbTable);
			if(sError.Length>0)
			{
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_SQL_SERVER_TABLE_NOT_VALID);
				baseMessageBox.Show(ParentForm, sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				cmbTable.Focus();
				cmbTable.SelectAll();
				return false;
			}

			// When no control has an error but the preview is not loaded, the current
			// PreviewErrorText tells which step is unfinished; for example panelNoDatabase after a
			// connect puts the error on cmbDatabase. Any other text falls through and validation
			// passes.
			if(panelFilePreview.FileStatus != ctlFilePreview.FileStatusEnum.StatusTableOk)
			{
				if(panelFilePreview.PreviewErrorText==GlobalFunctions.AssemblyResourceManager.GetString("panelNoServer"))
				{
					sError = SetError( panelFilePreview, "errorNoServer", null, true);
					LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_NO_SQL_SERVER_NAME);
					Validator.SetError(cmbServer, sError);
					cmbServer.Focus();
					return false;
				}
				else if(panelFilePreview.PreviewErrorText==GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnectionServer"))
				{
					sError = SetError( panelFilePreview, "errorNoConnection", null, true);
					LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_NO_SQL_SERVER_CONNECTION);
					Validator.SetError(btnConnect, sError);
					btnConnect.Focus();
					return false;
				}
				else if(panelFilePreview.PreviewErrorText==GlobalFunctions.AssemblyResourceManager.GetString("panelNoDatabase"))
				{
					sError = SetError( panelFilePreview, "errorNoDatabase", null, true);
					LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_NO_SQL_SERVER_DATABASE);
					Validator.SetError(cmbDatabase, sError);
					cmbDatabase.Focus();
					cmbDatabase.SelectAll();
					return false;
				}
				else if(panelFilePreview.PreviewErrorText==GlobalFunctions.AssemblyResourceManager.GetString("panelNoTable"))
				{
					sError = SetError( panelFilePreview, "errorNoTable", null, true);
					LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_NO_SQL_SERVER_TABLE);
					Validator.SetError(cmbTable, sError);
					cmbTable.Focus();
					cmbTable.SelectAll();
					return false;
				}
			}
			return true;
		}

		private void pnlImportSQLServer_VisibleChanged(object sender, System.EventArgs e)
		{
			if(Visible && !MadeVisibleFirstTime)
			{
				// Deferred with BeginInvoke so the licence and access checks, and their message
				// boxes, run after the panel is shown.
				BeginInvoke(new Utils.GUIUtil.NoParamMethod(PostVisibleChanged));
				MadeVisibleFirstTime = true;
			}
		}
		#endregion

		#region Events
		private void cmbServer_DropDown(object sender, EventArgs e)
		{
			// The list is loaded only once, and only when the loader can browse; without browsing
			// the user must type the server name.
			if(BrowsingEnabled && !ServerListInitialized)
			{
				bool bWaitCursorShowed = false;
				try
				{
					using(WaitCursor waiter = new WaitCursor( ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("textWaitLoadSQLServers")))
					using(new BooleanHolder(ResettingControls))
					{
						cmbServer.Items.Clear();
						cmbServer.Items.AddRange( (string[]) ((SQLServerLoader)DataLoader).LoadServers().ToArray(typeof(string)));
						bWaitCursorShowed = waiter.DialogWasShown;
					}
				}
				catch(Exception ex)
				{
					// A failed enumeration is only logged; the drop-down then stays empty and the
					// user can still type a name.
					LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_LOADING_SQL_SERVER_LIST, ex.Message, ex.StackTrace);
				}
				cmbServer.SelectAll();
				// Set even after a failure, so a failed enumeration is not retried on the next
				// drop-down.
				ServerListInitialized = true;

				// we show the list again to get a correct position.
				if(bWaitCursorShowed)
					cmbServer.BeginInvoke(new Utils.GUIUtil.NoParamMethod(DropDownServer));
			}
		}

		private void cmbServer_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Empty text goes back to the no-server state; any other text counts as a new, not yet
			// connected server. In both cases SetNewServer drops the connection and clears the
			// credentials and lists.
			if(cmbServer.Text.Length==0)
			{
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoServer");
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ENTERED_EMPTY_SQL_SERVER);
			}
			else
			{
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnectionServer");
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ENTERED_SQL_SERVER, cmbServer.Text);
			}
			SetNewServer();
		}

		private void cmbServer_PostponedSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Ignores changes made by the panel itself while ResettingControls is held.
			if(ResettingControls.Value)
				return;
			panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnectionServer");
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.SELECTED_SQL_SERVER, cmbServer.Text);
			SetNewServer();
		}

		private void cmbServer_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Any key typed into the server combo invalidates the connection, credentials,
			// databases and tables at once, before the text changes.
			ResetControls();
			panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoServer");
		}

		private void cmbServer_TextChanged(object sender, EventArgs e)
		{
			if(ResettingControls.Value)
				return;
			// Keeps the Connect button in step with the typed text; the button is enabled only for
			// non-empty text other than the designer placeholder.
			EnableControls();
		}

		private void cmbServer_EscapeKey(object sender, System.EventArgs e)
		{
			SetServerCombo( ServerName);
		}

		private void cmbDatabase_PostponedSelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ResettingControls.Value)
				return;
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.SELECTED_SQL_SERVER_DATABASE, cmbDatabase.Text);
			// A chosen database loads its tables through SetNewDatabase.
			SetNewDatabase();
		}

		private void cmbDatabase_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ENTERED_SQL_SERVER_DATABASE, cmbDatabase.Text);
			SetNewDatabase();
		}

		private void cmbDatabase_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Typing in the database combo clears all combo errors and the table list, because any
			// table shown would belong to the previous database.
			Validator.SetError(cmbServer, string.Empty);
			Validator.SetError(cmbDatabase, string.Empty);
			Validator.SetError(cmbTable, string.Empty);
			ResetTables();
			panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoDatabase");
		}

		private void cmbDatabase_EscapeKey(object sender, System.EventArgs e)
		{
			SetDatabaseCombo( DatabaseName);
		}

		private void cmbTable_PostponedSelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ResettingControls.Value)
				return;
			// A chosen table goes to SetNewTable, which checks for duplicates and loads the
			// preview.
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.SELECTED_SQL_SERVER_TABLE, cmbTable.Text, DatabaseName);
			SetNewTable();
		}

		private void cmbTable_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ENTERED_SQL_SERVER_TABLE, cmbTable.Text, DatabaseName);
			SetNewTable();
		}

		private void cmbTable_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only the table error is cleared; the list of tables stays because it still belongs
			// to the chosen database.
			Validator.SetError(cmbTable, string.Empty);
			panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoTable");
		}
		
		private void cmbTable_EscapeKey(object sender, System.EventArgs e)
		{
			SetTableCombo( TableName);
		}

		/// <summary>
		/// Only rdWindows is wired; the two buttons share grpSecurity, so switching to rdSQLServer
		/// also raises this event through rdWindows.
		/// </summary>
		private void SecurityOption_CheckedChanged(object sender, System.EventArgs e)
		{
			if(ResettingControls.Value)
				return;
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, rdWindows.Checked?LOGMESSAGE.SECURITY_WINDOWS_SELECTED:LOGMESSAGE.SECURITY_SQLSERVER_SELECTED);
			SetControlsAfterEditing();
		}

		private void Option_TextChanged(object sender, System.EventArgs e)
		{
			if(ResettingControls.Value)
				return;
			// Editing the user or password counts as an unconnected change, so the preview goes
			// back to panelNoConnectionServer.
			SetControlsAfterEditing();
		}

		private void btnConnect_Click(object sender, System.EventArgs e)
		{
			// Not connected: try to connect. Connected: the same button disconnects, so its label
			// is switched by EnableControls.
			if(Connected == false)
			{
				string sServer=string.Empty, sButton=string.Empty;
				// The handler is attached only for this attempt; it sets PreviewErrorText, and the
				// catch below reads that text to decide which control shows the error.
				DataFileLoader.ImportErrorHandler handler = new DataFileLoader.ImportErrorHandler( DataLoader_ImportSchemaError);
				
				DataLoader.ImportError+=handler;
				try
				{
					using(WaitCursor waiter = new WaitCursor(ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("textWaitConnectSQLServer")))
					{
						if(BrowsingEnabled)
						{
							using(new BooleanHolder(ResettingControls))
							{
								// Items are added without a Clear here; the list is empty because
								// every path to a disconnected state runs ResetDatabases.
								cmbDatabase.Items.AddRange( (string[]) ((SQLServerLoader)DataLoader).LoadDatabases( 
									ServerName, 
									rdSQLServer.Checked?txtUser.Text:null,
									rdSQLServer.Checked?txtUserPassword.Text:null).ToArray(typeof(string)));
							}
							// A server that answers but lists no databases is shown as an error on
							// cmbServer, yet still counts as connected.
							if(cmbDatabase.Items.Count==0)
							{
								sServer = SetError( panelFilePreview, "errorEmptyInstance", "panelEmptyInstance", true);
								LoggerWrapper.LogVerbose( pnlImportBase.Logger, LOGMESSAGE.SQL_SERVER_NO_DATABASES, ServerName);
							}
							else
							{
								LoggerWrapper.LogVerbose( pnlImportBase.Logger, LOGMESSAGE.SQL_SERVER_DATABASES_LOADED, ServerName);
								panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoDatabase");
							}
						}
						else
						{
							((SQLServerLoader)DataLoader).PingServer( ServerName, 
								rdSQLServer.Checked?txtUser.Text:null,
								rdSQLServer.Checked?txtUserPassword.Text:null);
								
							panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoDatabase");
						}
						// Reconnecting to the server restored by SaveState also reopens its
						// database, so the user does not have to pick it again.
						if(ServerName==_lastServerName)
							ConnectToLastDatabase( BrowsingEnabled, ServerName, 
								rdSQLServer.Checked?txtUser.Text:null,
								rdSQLServer.Checked?txtUserPassword.Text:null, _lastDatabaseName);
						Connected = true;
					}
				}
				catch(Exception)
				{
					// panelErrorReadDatabases means the server answered but its databases could
					// not be read, so the panel stays connected with an error on cmbServer;
					// panelNoConnectionServer puts the error on the Connect button and leaves the
					// panel disconnected.
					if(panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelErrorReadDatabases"))
					{
						sServer = GlobalFunctions.AssemblyResourceManager.GetString("errorReadDatabases");
						Connected = true;
					}
					else if(panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnectionServer"))
					{
						sButton = GlobalFunctions.AssemblyResourceManager.GetString("errorNoConnectionServer");
					}
				}
				// Detached on every path before the errors are set, so later loader errors are not
				// routed to this handler.
				DataLoader.ImportError-=handler;
				Validator.SetError(cmbServer, sServer);
				Validator.SetError(btnConnect, sButton);
			}
			else
			{
				// Disconnect clears every combo error and returns the preview to the not-connected
				// state.
				Validator.SetError(cmbServer, string.Empty);
				Validator.SetError(cmbDatabase, string.Empty);
				Validator.SetError(cmbTable, string.Empty);
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.SQL_SERVER_DATABASES_UNLOADED, ServerName);
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnectionServer");
				SetDisconnected();
			}
			EnableControls();
		}

		private void DataLoader_ImportSchemaError(DataParser.ERRORCODE error, string errorData, Exception e) 
		{
			// Stops the wait cursor before any message box is shown.
			WaitCursor.Stop();
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, BrowsingEnabled?LOGMESSAGE.ERROR_LOADING_SQL_SERVER_DATABASES:LOGMESSAGE.ERROR_PINGING_SQL_SERVER,
								    error, cmbServer.Text, e.Message, e.StackTrace);

			// Only a connection failure shows the loader's error dialog; any other error shows the
			// read-databases warning and sets the text that btnConnect_Click treats as
			// connected-with-error.
			if(error == DataParser.ERRORCODE.IMPORTDATA_OPEN) 
			{
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnectionServer");
				baseMessageBox.ShowError(ParentForm, (Mapper.ERRORCODE)error, pnlImportBase.AppStatus, string.Empty, e);
			}
			else
			{
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelErrorReadDatabases");
				baseMessageBox.Show(ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("errorReadDatabases"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void DataLoader_ImportDatabaseSchemaError(DataParser.ERRORCODE error, string errorData, Exception e) 
		{
			WaitCursor.Stop();
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, BrowsingEnabled?LOGMESSAGE.ERROR_LOADING_SQL_SERVER_TABLES:LOGMESSAGE.ERROR_PINGING_SQL_SERVER_TABLES,
								    error, cmbDatabase.Text, ServerName, e.Message, e.StackTrace);
			// panelNoConnectionServer is the signal that SetNewDatabase reads to drop the
			// connection.
			if(error == DataParser.ERRORCODE.IMPORTDATA_OPEN) 
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnectionServer");
			baseMessageBox.ShowError(ParentForm, (Mapper.ERRORCODE)error, pnlImportBase.AppStatus, string.Empty, e);
		}

		private void DataLoader_ImportError(DataParser.ERRORCODE error, string errorData, Exception e) 
		{
			WaitCursor.Stop();
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_LOADING_SQL_SERVER_TABLE,
								    error, cmbTable.Text, DatabaseName, ServerName, e.Message, e.StackTrace);

			if(error == DataParser.ERRORCODE.IMPORTDATA_OPEN)
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnectionServer");
			// SelectLoadedData holds NoErrorMsg so that restoring a table does not pop up an error
			// dialog.
			if(!NoErrorMsg.Value)
				baseMessageBox.ShowError(ParentForm, (Mapper.ERRORCODE)error, pnlImportBase.AppStatus, string.Empty, e);
		}
		#endregion

		#region GUI Handling
		private void DisablePanel()
		{
			// Only the server combo is disabled; the other controls stay off through
			// EnableControls because no server is entered or connected.
			cmbServer.Enabled = false;
		}

		private void EnableControls()
		{
			// Example: with text "srv" and Connected false, Connect is enabled, the security group
			// is enabled, the user and password boxes are enabled only if SQL Server login is
			// checked, and the database and table combos are disabled.
			btnConnect.Enabled = (cmbServer.Text.Length>0)&&(cmbServer.Text!=new ResourceManager(typeof(pnlImportSQLServer)).GetString("cmbServer.Text"));
			btnConnect.Text = GlobalFunctions.AssemblyResourceManager.GetString(Connected?"textButtonDisconnect":"textButtonConnect");
			// Login options are locked while connected, because the open connection already uses
			// them.
			grpSecurity.Enabled = btnConnect.Enabled && !Connected;
			rdWindows.Enabled = rdSQLServer.Enabled = grpSecurity.Enabled;
			lblUser.Enabled = txtUser.Enabled = lblUserPassword.Enabled = txtUserPassword.Enabled = (rdSQLServer.Enabled && rdSQLServer.Checked);

			lblDatabase.Enabled = cmbDatabase.Enabled = Connected;
			// The table combo is enabled only after a database has been loaded into DatabaseName,
			// not merely typed.
			lblTable.Enabled = cmbTable.Enabled = (cmbDatabase.Enabled && DatabaseName.Length>0);
		}

		private void ResetControls()
		{
			Validator.SetError(cmbServer, string.Empty);
			Validator.SetError(btnConnect, string.Empty);
			Validator.SetError(cmbDatabase, string.Empty);
			Validator.SetError(cmbTable, string.Empty);
			// Connected is cleared but EnableControls is not called here; callers or the next
			// TextChanged refresh the controls.
			Connected = false;

			ResourceManager resources = new ResourceManager(typeof(pnlImportSQLServer));
			using(new BooleanHolder(ResettingControls))
			{
				// Credentials return to Windows login and the designer's default texts; the holder
				// keeps Option_TextChanged and SecurityOption_CheckedChanged from firing.
				rdWindows.Checked = true;
				txtUser.Text = resources.GetString("txtUser.Text");
				txtUserPassword.Text = resources.GetString("txtUserPassword.Text");
			}
			ResetDatabases();
			ResetTables();
		}

		private void ResetDatabases()
		{
			using(new BooleanHolder(ResettingControls))
			{
				cmbDatabase.Items.Clear();
				cmbDatabase.Text = new ResourceManager(typeof(pnlImportSQLServer)).GetString("cmbDatabase.Text");
			}
			// Cleared after the holder so the name and the combo text agree.
			DatabaseName = string.Empty;
		}

		private void ResetTables()
		{
			using(new BooleanHolder(ResettingControls))
			{
				cmbTable.Items.Clear();
				cmbTable.Text = new ResourceManager(typeof(pnlImportSQLServer)).GetString("cmbTable.Text");
			}
			TableName = string.Empty;
		}

		private void SetServerCombo( string val)
		{
			using(new BooleanHolder(ResettingControls))
				cmbServer.Text = (val.Length>0)?val:new ResourceManager(typeof(pnlImportSQLServer)).GetString("cmbServer.Text");
			ServerName = val;
		}

		private void SetDatabaseCombo( string val)
		{
			using(new BooleanHolder(ResettingControls))
				cmbDatabase.Text = (val.Length>0)?val:new ResourceManager(typeof(pnlImportSQLServer)).GetString("cmbDatabase.Text");
			DatabaseName = val;
		}

		private void SetTableCombo( string val)
		{
			using(new BooleanHolder(ResettingControls))
				cmbTable.Text = (val.Length>0)?val:new ResourceManager(typeof(pnlImportSQLServer)).GetString("cmbTable.Text");
			TableName = val;
		}

		private void SetNewServer()
		{
			// Records the typed name first; ResetControls and SetDisconnected then clear the
			// credentials and lists and refresh the enabled state.
			SetServerCombo( cmbServer.Text);
			ResetControls();
			SetDisconnected();
		}

		private void SetControlsAfterEditing()
		{
			Validator.SetError(cmbServer, string.Empty);
			Validator.SetError(btnConnect, string.Empty);
			
			panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnectionServer");

			EnableControls();
		}

		private void SetNewDatabase()
		{
			string sError=string.Empty;
			
			Validator.SetError(cmbServer, string.Empty);
			Validator.SetError(cmbTable, string.Empty);
			// Tables are always cleared first, so a failed load never leaves the previous
			// database's tables.
			ResetTables();
			if(cmbDatabase.Text.Length==0)
			{
				SetDatabaseCombo( string.Empty);
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoDatabase");
				LoggerWrapper.LogVerbose( pnlImportBase.Logger, LOGMESSAGE.EMPTY_SQL_SERVER_DATABASE);
			}
			else if(!FillTables())
			{
				// The preview text left by FillTables selects the outcome: lost connection
				// disconnects and marks the Connect button, empty database marks cmbDatabase, and
				// anything else is reported as a wrong database.
				if(panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnectionServer"))
				{
					SetDisconnected();
					Validator.SetError(btnConnect, GlobalFunctions.AssemblyResourceManager.GetString("errorNoConnectionServer"));
				}
				else if(panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelEmptyDatabase"))
				{
					sError = GlobalFunctions.AssemblyResourceManager.GetString("errorEmptyDatabase");
				}
				else
				{
					// The final false argument differs from the empty-database call; what SetError
					// does with it is not decided here.
					sError = SetError( panelFilePreview, "errorWrongDatabase", "panelWrongDatabase", false);
					LoggerWrapper.LogVerbose( pnlImportBase.Logger, LOGMESSAGE.WRONG_SQL_SERVER_DATABASE, cmbDatabase.Text);
				}
			}
			// Always called, so a success with sError empty clears an earlier database error.
			Validator.SetError(cmbDatabase, sError);
			EnableControls();
		}

		private void SetDisconnected()
		{
			Connected = false;
			// Tables are cleared before databases; EnableControls then disables both combos
			// because Connected is false.
			ResetTables();
			ResetDatabases();
			EnableControls();
		}

		private bool FillTables()
		{
			bool ret = true;
			DataFileLoader.ImportErrorHandler handler = new DataFileLoader.ImportErrorHandler( DataLoader_ImportDatabaseSchemaError);
			
			// Load errors go to DataLoader_ImportDatabaseSchemaError only for this call and are
			// detached again before returning.
			DataLoader.ImportError+=handler;
			try
			{
				using(WaitCursor waiter = new WaitCursor(ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("textWaitLoadSchema")))
				{
					if(BrowsingEnabled)
					{
						using(new BooleanHolder(ResettingControls))
							cmbTable.Items.AddRange( (string[]) ((SQLServerLoader)DataLoader).LoadTables( ServerName, 
							rdSQLServer.Checked?txtUser.Text:null,
							rdSQLServer.Checked?txtUserPassword.Text:null,
							cmbDatabase.Text).ToArray(typeof(string)));
						// An empty table list returns false, but DatabaseName is still set below
						// because no exception was thrown.
						if(cmbTable.Items.Count==0)
						{
							SetError( panelFilePreview, "errorEmptyDatabase", "panelEmptyDatabase", true);
							LoggerWrapper.LogVerbose( pnlImportBase.Logger, LOGMESSAGE.SQL_SERVER_DATABASE_IS_EMPTY, cmbDatabase.Text);
							ret=false;
						}
						else
						{
							LoggerWrapper.LogVerbose(  pnlImportBase.Logger, LOGMESSAGE.SQL_SERVER_TABLES_LOADED, cmbDatabase.Text);
							panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoTable");
						}
					}
					else
					{
						((SQLServerLoader)DataLoader).PingDatabase( ServerName, 
							rdSQLServer.Checked?txtUser.Text:null,
							rdSQLServer.Checked?txtUserPassword.Text:null,
							cmbDatabase.Text);
						panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoTable");
					}
				}
				// Reached only without an exception, so a database that failed to load keeps the
				// earlier DatabaseName, which is empty after ResetTables and SetNewDatabase.
				DatabaseName=cmbDatabase.Text;
			}
			catch(Exception) {ret=false;}
			DataLoader.ImportError-=handler;
			return ret;
		}

		private void SetNewTable()
		{
			string sError = string.Empty;

			Validator.SetError(cmbDatabase, string.Empty);
			
			// A table already present in pnlImportBase.Files under the same server, database and
			// table key is refused before any data is loaded.
			if(pnlImportBase.Files.Contains(ConstructFileName(ServerName, DatabaseName, cmbTable.Text)))
			{
				sError = SetError( panelFilePreview, "errorDuplicateTable", "panelDuplicateTable", true);
				LoggerWrapper.LogVerbose( pnlImportBase.Logger, LOGMESSAGE.DUPLICATE_SQL_SERVER_TABLE, cmbTable.Text);
			}
			else if(cmbTable.Text.Length==0)
			{
				SetTableCombo( string.Empty);
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoTable");
				LoggerWrapper.LogVerbose( pnlImportBase.Logger, LOGMESSAGE.EMPTY_SQL_SERVER_TABLE, DatabaseName);
			}
			else if(!FillPreviewControl())
			{
				if(panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnectionServer"))
				{
					SetDisconnected();
					Validator.SetError(btnConnect, GlobalFunctions.AssemblyResourceManager.GetString("errorNoConnectionServer"));
				}
				else
				{
					// Any other failure is reported as a wrong table on cmbTable.
					sError = SetError( panelFilePreview, "errorWrongTable", "panelWrongTable", false);
					LoggerWrapper.LogVerbose( pnlImportBase.Logger, LOGMESSAGE.WRONG_SQL_SERVER_TABLE, cmbTable.Text, DatabaseName);
				}
			}
			// Always called, so a successful load clears an earlier table error.
			Validator.SetError(cmbTable, sError);
		}

		private bool FillPreviewControl()
		{
			bool ret = true;
			using(FunctionProfiler profiler = new FunctionProfiler("pnlImportSQLServer::FillPreviewControl"))
			{
				DataFileLoader.ImportErrorHandler handler = new DataFileLoader.ImportErrorHandler( DataLoader_ImportError);
				
				DataLoader.ImportError+=handler;
				try
				{
					using(WaitCursor waiter = new WaitCursor(ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("textWaitLoadTable")))
					{
						// The loaded rows replace the preview data; under Windows login the user
						// and password are null.
						panelFilePreview.Data = ((SQLServerLoader)DataLoader).LoadData(
							ServerName, 
							rdSQLServer.Checked?txtUser.Text:null,
							rdSQLServer.Checked?txtUserPassword.Text:null,
							DatabaseName,
							cmbTable.Text);
					}
					// TableName and FileName are set only after LoadData succeeds, so a failed
					// table leaves the previous ones.
					TableName=cmbTable.Text;
					// FileName uses the same key that SetNewTable checks against
					// pnlImportBase.Files for duplicates.
					FileName = ConstructFileName(ServerName, DatabaseName, TableName);
					panelFilePreview.FileStatus=ctlFilePreview.FileStatusEnum.StatusTableOk;

					LoggerWrapper.LogVerbose( pnlImportBase.Logger, LOGMESSAGE.SQL_SERVER_TABLE_LOADED, TableName);
				}
				catch(Exception) {ret= false;}
				DataLoader.ImportError-=handler;
		    }
			return ret;
		}

		#endregion

		#region Loading and Saving
		static private string ConstructFileName(string server, string database, string table)
		{
			// Builds the key as four lines; for server "srv", database "db", table "t" it is
			// "SQLSERVER", "srv", "db", "t" joined by Environment.NewLine.
			return Constants.csSQLServerFileNamePrefix + Environment.NewLine + server + Environment.NewLine + database + Environment.NewLine + table;
		}

		static private void UnconstructFileName(string source, out string server, out string database, out string table)
		{
			// Splitting on both characters of the Windows "\r\n" leaves an empty entry between
			// them, so "SQLSERVER\r\nsrv\r\ndb\r\nt" gives ["SQLSERVER", "", "srv", "", "db", "",
			// "t"], with the values at indexes 2, 4 and 6.
			string[] sValues = source.Split(Environment.NewLine.ToCharArray());
			server = sValues[2];
			database = sValues[4];
			table = sValues[6];
		}
		#endregion

		protected override void LoadState(IFormatter formatter, MemoryStream stream)
		{
			base.LoadState(formatter, stream);
			// Writes four values in a fixed order that SaveState reads back: server name,
			// Windows-login flag, user name, database name. The password is not written.
			formatter.Serialize( stream, ServerName);
			formatter.Serialize( stream, rdWindows.Checked);
			formatter.Serialize( stream, txtUser.Text);
			formatter.Serialize( stream, DatabaseName);
		}

		protected override void SaveState(IFormatter formatter, MemoryStream stream)
		{
			base.SaveState(formatter, stream);

			// Reads the values in the order LoadState wrote them, after the base class has read
			// its own part.
			string sServer = (string) formatter.Deserialize(stream);
			bool bIntegrated = (bool) formatter.Deserialize(stream);
			string sUser = (string) formatter.Deserialize(stream);
			string sDatabase = (string) formatter.Deserialize(stream);

			// Only under Windows login does it reconnect at once, since no password is stored;
			// under SQL Server login the server and database are kept in _lastServerName and
			// _lastDatabaseName for the next Connect.
			if(bIntegrated)
			{
				try
				{
					using(WaitCursor waiter = new WaitCursor(ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("textWaitConnectSQLServer")))
					{
						bool bBrowsing = ((SQLServerLoader)DataLoader).IsBrowsingEnabled();
						if(bBrowsing)
						{
							using(new BooleanHolder(ResettingControls))
							{
								cmbDatabase.Items.AddRange( (string[]) ((SQLServerLoader)DataLoader).LoadDatabases(sServer, null, null).ToArray(typeof(string)));
							}
							if(cmbDatabase.Items.Count==0)
							{
								LoggerWrapper.LogVerbose( pnlImportBase.Logger, LOGMESSAGE.PREVIOUS_SQL_SERVER_IS_EMPTY, sServer);
								// A server with no databases leaves the panel unconnected and
								// skips restoring the combos below.
								return;
							}
						}
						else
						{
							((SQLServerLoader)DataLoader).PingServer( sServer, null, null);
						}
						// Takes the browsing mode read here, because BrowsingEnabled may not be
						// set yet when the state is restored.
						ConnectToLastDatabase( bBrowsing, sServer, null, null, sDatabase);
					}
				}
				catch(Exception e)
				{
					LoggerWrapper.LogVerbose( pnlImportBase.Logger, LOGMESSAGE.PREVIOUS_SQL_SERVER_CANNOT_CONNECT, sServer, (e.InnerException ?? e).Message);
					return;
				}
				// Reached only when the server answered; a failure returns earlier without setting
				// the server combo.
				Connected=true;
			}
			else
			{
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.PREVIOUS_SQL_SERVER_REQUIRES_PASSWORD, sServer);
				_lastServerName = sServer;
				_lastDatabaseName = sDatabase;
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoConnectionServer");
			}

			// Restores the server and login fields inside the holder so their handlers do not
			// reset the connection just made.
			SetServerCombo(sServer);
			using(new BooleanHolder(ResettingControls))
			{
				rdWindows.Checked=bIntegrated;
				rdSQLServer.Checked=!bIntegrated;
				txtUser.Text=sUser;
			}
			EnableControls();
		}

		private void ConnectToLastDatabase(bool browsing, string server, string user, string password, string database) 
		{
			try
			{
				// With browsing, the table list must be non-empty; without browsing a Ping of the
				// database is enough.
				if(browsing)
				{
					using(new BooleanHolder(ResettingControls))
						cmbTable.Items.AddRange( (string[]) ((SQLServerLoader)DataLoader).LoadTables( server, user, password, database).ToArray(typeof(string)));
					if(cmbTable.Items.Count==0)
					{
						LoggerWrapper.LogVerbose( pnlImportBase.Logger, LOGMESSAGE.PREVIOUS_SQL_SERVER_DATABASE_IS_EMPTY, database, server);
						panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoDatabase");
						return;
					}
				}
				else
				{
					((SQLServerLoader)DataLoader).PingDatabase( server, user, password, database);
				}
				LoggerWrapper.LogVerbose( pnlImportBase.Logger, LOGMESSAGE.PREVIOUS_SQL_SERVER_DB_IS_LOADED, database, server);
				// The database combo is set only after the check passes; otherwise DatabaseName
				// stays empty and the user has to choose again.
				SetDatabaseCombo( database);
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoTable");
			}
			catch(Exception) 
			{
				// Failures are only logged; the caller stays connected to the server with no
				// database selected.
				LoggerWrapper.LogVerbose( pnlImportBase.Logger, LOGMESSAGE.PREVIOUS_SQL_SERVER_CANNOT_LOAD_DB, database, server);
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoDatabase");
				return;
			}
		}

		private void DropDownServer()
		{
			cmbServer.Focus();
			// Reopens the list after the wait dialog, so it drops down at the combo's position.
			cmbServer.DroppedDown = true;
		}

		private void PostVisibleChanged()
		{
			// When the panel is not allowed, or the loader has no database access, the server
			// combo is disabled, the reason is shown in the preview and a warning appears;
			// browsing is then never checked.
			if(!Allowed)
			{
				DisablePanel();
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNotLicensedToUse");

				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_SQL_SERVER_NO_LICENSE_TO_USE);
				baseMessageBox.Show(ParentForm, string.Format(GlobalFunctions.AssemblyResourceManager.GetString("errorNotLicensedToUse"), GlobalFunctions.AssemblyResourceManager.GetString("errorSQLServer")),
					MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			if(!DataLoader.IsDatabaseEnabled())
			{
				DisablePanel();
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoDatabaseAccess");

				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_SQL_SERVER_MDAC_NOT_INSTALLED);
				baseMessageBox.Show(ParentForm, string.Format(GlobalFunctions.AssemblyResourceManager.GetString("errorMDACNotInstalled"), GlobalFunctions.AssemblyResourceManager.GetString("errorSQLServer")), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			BrowsingEnabled = ((SQLServerLoader) DataLoader).IsBrowsingEnabled();
			if(!BrowsingEnabled) 
			{
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.SQL_SERVER_CONNECTIVITY_OFF);
				// The warning that browsing is off appears only when no server was restored, since
				// a restored server can still be connected by name.
				if(ServerName==string.Empty)
					baseMessageBox.Show(ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("warningBrowsingIsOff"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		public override void SelectLoadedData( string source)
		{
			if(!LoadEnabled)
				return;

			string server,database,table;
			UnconstructFileName( source, out server, out database, out table);
			//server and database must fit.
			if(Connected && ServerName.ToUpper()==server.ToUpper() && DatabaseName.ToUpper()==database.ToUpper() && cmbTable.FindStringExact(table)>=0)
			{
				SetTableCombo(table);
				using(new BooleanHolder(NoErrorMsg))
					SetNewTable();
			}
		}
	}
}
