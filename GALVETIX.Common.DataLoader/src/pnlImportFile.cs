/*
 * Import panel for a single data file. The browse button opens a file dialog using Filter plus the
 * all-files filter, then stores the chosen path through FilePath and calls PostSelectFile so
 * subclasses can react. SelectDataFile follows the same path without the dialog when the file name
 * is already known. ValidateData rejects the panel while no path is set.
 */
using System;
using System.Windows.Forms;
using GALVETIX.Common.Logger.Logging.Helpers;
using GALVETIX.Common.Mapper;
using GALVETIX.Common.GUI.Dialogs;
using System.IO;

namespace GALVETIX.Common.DataLoader
{
	/// <summary>
	/// Summary description for pnlImportFile.
	/// </summary>
	public class pnlImportFile : pnlImportBase
	{
		protected GUI.Controls.baseButton btnBrowseForFile;
		protected System.Windows.Forms.TextBox txtFilePath;
		protected System.Windows.Forms.Label lblPath;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private string _filePath = String.Empty;
		public pnlImportFile()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		protected string FilePath
		{
			get {return _filePath;}
			set
			{
				// The chained assignment sets the read-only text box first and then gives the
				// field the same value, keeping the two in step.
				_filePath = txtFilePath.Text = value;
			}
		}

		/// <summary>
		/// If you want a different browse filter in the open file dialog box
		/// then override this value in your derived class
		/// </summary>
		protected virtual string Filter
		{
			get {return GlobalFunctions.AssemblyResourceManager.GetString("filterTxtFiles");}
		}

		public override string DataName
		{
			// For a path ending in "sales.csv" this gives "sales"; an empty FilePath gives an
			// empty string.
			get {return Path.GetFileNameWithoutExtension(FilePath);}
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(pnlImportFile));
			this.btnBrowseForFile = new GALVETIX.Common.GUI.Controls.baseButton();
			this.txtFilePath = new System.Windows.Forms.TextBox();
			this.lblPath = new System.Windows.Forms.Label();
			this.SuspendLayout();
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
			// lblPath
			// 
			this.lblPath.AccessibleDescription = resources.GetString("lblPath.AccessibleDescription");
			this.lblPath.AccessibleName = resources.GetString("lblPath.AccessibleName");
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
			// pnlImportFile
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.btnBrowseForFile);
			this.Controls.Add(this.txtFilePath);
			this.Controls.Add(this.lblPath);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "pnlImportFile";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The base answer is false for every file; subclasses override it to accept the files they
		/// can read.
		/// </summary>
		public virtual bool IsGoodForFile(string fileName)
		{
			return false;
		}

		protected virtual void PostSelectFile()
		{}


		public override bool ValidateData()
		{
			if (!base.ValidateData())
				return false;

			// check to see if file path was specified
			string error = String.Empty;
			if(FilePath.Length == 0)
			{
				// Passing null for resPanel means the null panel is never touched, and false means
				// no message box is shown here; only the resource text comes back.
				error = SetError(null, "errorNoDataFile", null, false);
				LoggerWrapper.LogVerbose( Logger, LOGMESSAGE.FILE_IS_NOT_SELECTED);
			}


			if(error.Length>0)
			{
				// Validator must already be assigned, because it is used whenever the path is
				// empty.
				Validator.SetError(btnBrowseForFile, error);
				baseMessageBox.Show(this.ParentForm, error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				btnBrowseForFile.Focus();
				return false;
			}

			return true;
		}

		private void btnBrowseForFile_Click(object sender, System.EventArgs e)
		{
			LoggerWrapper.LogVerbose( Logger, GALVETIX.Common.Mapper.LOGMESSAGE.BROWSE_FOR_FILE, SourceName);

			OpenFileDialog dlgOpenFile = new OpenFileDialog();
			dlgOpenFile.Filter = Filter;

			// AllFilesFilter begins with "|", so appending it adds one more description and
			// pattern pair to the dialog filter.
			dlgOpenFile.Filter += GlobalFunctions.AllFilesFilter;
			if (dlgOpenFile.ShowDialog(this.ParentForm) == DialogResult.OK) 
			{
				LoggerWrapper.LogVerbose( Logger, GALVETIX.Common.Mapper.LOGMESSAGE.SELECTED_FILE_FOR_IMPORT, dlgOpenFile.FileName);
				FilePath = dlgOpenFile.FileName;
				
				PostSelectFile();
			}
			else
			{
				LoggerWrapper.LogVerbose( Logger, GALVETIX.Common.Mapper.LOGMESSAGE.CANCELLED_FILE_SELECTION);
			}
		}

		/// <summary>
		/// please do note that this method is the same as the btnBrowseForFile_Click
		/// except that the fileName was automatically determined and passed as an argument
		/// </summary>
		public void SelectDataFile(string fileName)
		{
			// When loading is not enabled, the call returns early, and FilePath and PostSelectFile
			// are left untouched.
			if (!LoadEnabled) 
				return;

			FilePath = fileName;

			PostSelectFile();
		}


		/// <summary>
		/// The source string is used directly as the data file path.
		/// </summary>
		public override void SelectLoadedData(string source)
		{
			SelectDataFile(source);
		}

	}
}
