/*
 * Runs the text-file page of an import wizard: it loads a preview of the chosen file, classifies
 * the result as duplicate, empty, unreadable, binary or good, and keeps the skip-lines, header and
 * custom-separator settings in step with both the TextFileLoader and the preview control.
 * PostSelectFile reads the file once and passes the outcome to every other pnlImportTextFile in
 * pnlImportBase.Panels, which reuse the same preview instead of reading the file again.
 * SetFileValidator turns the preview's error text into a validator message that ValidateData later
 * checks. ImportData applies the separators and runs the real import. Separators are kept across
 * sessions through an ApplicationDataLoader under the "regoptions" key.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Data;
using System.ComponentModel;
using GALVETIX.Common.GUI;
using GALVETIX.Common.GUI.Controls;
using GALVETIX.Common.GUI.Dialogs;
using GALVETIX.Common.DataParser;
using GALVETIX.Common.Utils;
using LOGMESSAGE = GALVETIX.Common.Mapper.LOGMESSAGE;

namespace GALVETIX.Common.DataLoader
{
#region pnlImportTextFile

	public class pnlImportTextFile : pnlImportFile
	{
		#region Constructor

		public pnlImportTextFile()
		{
			InitializeComponent();
			_dataLoader = new TextFileLoader();

			_loader = new ApplicationDataLoader();
			_loader.StreamReady += Layout_StreamReady;
			// LoadFrom raises StreamReady, so Layout_StreamReady must already be subscribed at
			// this point for the stored separators to reach _decimalSeparator and _groupSeparator.
			_loader.LoadFrom(Constants.cszRegionalOptionsFile, pnlImportBase.Logger);

			UpdateControls();

			// Assigning the control's own value pushes the designer's initial skip count into both
			// the loader and the preview, since the setter writes to them and not to numSkipLines.
			SkipLines = (int) numSkipLines.Value;

			panelFilePreview.PreviewLabel = GlobalFunctions.AssemblyResourceManager.GetString("labelPreviewFile");
			panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelNoFile");
		}

		#endregion Constructor

		#region Properties

		private int SkipLines
		{
			get {return(int) numSkipLines.Value;}
			// The getter reads the spin control while the setter writes only the loader and the
			// preview, so the control, loader and preview stay aligned only if callers assign
			// numSkipLines.Value back through this setter, as SetSkipLines does.
			set {((TextFileLoader) this.DataLoader).SkipLines = panelFilePreview.SkipLines = value;}
		}

		private bool UseHeader
		{
			get {return chkHeader.Checked;}
			set {((TextFileLoader) this.DataLoader).UseHeader = panelFilePreview.UseHeader = value;}
		}

		private bool CustomFormat
		{
			get {return chkCustomFormat.Checked;}
		}

		public override ctlFilePreview PreviewCtrlClone
		{
			get
			{
				ctlFilePreview ctrl = (ctlFilePreview) this.panelFilePreview.Clone();
				// The clone gets the loader's current ParseMap, or null when there is no loader,
				// so the copy shows fields the same way as this page.
				ctrl.ParseMap = (this.DataLoader != null) ? ((TextFileLoader) this.DataLoader).ParseMap : null;
				return ctrl;
			}
		}

		protected bool IsBinary
		{
			get {return _isbinary;}
		}

		#endregion Properties

		#region Protected methods

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Designer layout. numSkipLines starts with a ceiling of 1000000, which
		/// SetSkipLinesMaximum replaces once a file is read, and the change and click handlers for
		/// the options are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(pnlImportTextFile));
			this.panelFilePreview = new GALVETIX.Common.GUI.Controls.ctlFilePreview();
			this.lblSkipLines = new System.Windows.Forms.Label();
			this.numSkipLines = new GALVETIX.Common.GUI.Controls.baseNumericUpDown();
			this.lblSkipLines2 = new System.Windows.Forms.Label();
			this.chkHeader = new System.Windows.Forms.CheckBox();
			this.btnCustomize = new GALVETIX.Common.GUI.Controls.baseButton();
			this.chkCustomFormat = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.numSkipLines)).BeginInit();
			this.SuspendLayout();
			this.btnBrowseForFile.Name = "btnBrowseForFile";
			this.txtFilePath.Name = "txtFilePath";
			this.lblPath.Name = "lblPath";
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
			this.lblSkipLines.AccessibleDescription = resources.GetString("lblSkipLines.AccessibleDescription");
			this.lblSkipLines.AccessibleName = resources.GetString("lblSkipLines.AccessibleName");
			this.lblSkipLines.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblSkipLines.Anchor")));
			this.lblSkipLines.AutoSize = ((bool)(resources.GetObject("lblSkipLines.AutoSize")));
			this.lblSkipLines.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblSkipLines.Dock")));
			this.lblSkipLines.Enabled = ((bool)(resources.GetObject("lblSkipLines.Enabled")));
			this.lblSkipLines.Font = ((System.Drawing.Font)(resources.GetObject("lblSkipLines.Font")));
			this.lblSkipLines.Image = ((System.Drawing.Image)(resources.GetObject("lblSkipLines.Image")));
			this.lblSkipLines.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSkipLines.ImageAlign")));
			this.lblSkipLines.ImageIndex = ((int)(resources.GetObject("lblSkipLines.ImageIndex")));
			this.lblSkipLines.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblSkipLines.ImeMode")));
			this.lblSkipLines.Location = ((System.Drawing.Point)(resources.GetObject("lblSkipLines.Location")));
			this.lblSkipLines.Name = "lblSkipLines";
			this.lblSkipLines.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblSkipLines.RightToLeft")));
			this.lblSkipLines.Size = ((System.Drawing.Size)(resources.GetObject("lblSkipLines.Size")));
			this.lblSkipLines.TabIndex = ((int)(resources.GetObject("lblSkipLines.TabIndex")));
			this.lblSkipLines.Text = resources.GetString("lblSkipLines.Text");
			this.lblSkipLines.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSkipLines.TextAlign")));
			this.lblSkipLines.Visible = ((bool)(resources.GetObject("lblSkipLines.Visible")));
			this.numSkipLines.AccessibleDescription = resources.GetString("numSkipLines.AccessibleDescription");
			this.numSkipLines.AccessibleName = resources.GetString("numSkipLines.AccessibleName");
			this.numSkipLines.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numSkipLines.Anchor")));
			this.numSkipLines.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numSkipLines.Dock")));
			this.numSkipLines.Enabled = ((bool)(resources.GetObject("numSkipLines.Enabled")));
			this.numSkipLines.Font = ((System.Drawing.Font)(resources.GetObject("numSkipLines.Font")));
			this.numSkipLines.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numSkipLines.ImeMode")));
			this.numSkipLines.Location = ((System.Drawing.Point)(resources.GetObject("numSkipLines.Location")));
			this.numSkipLines.Maximum = new decimal(new int[] {1000000, 0, 0, 0});
			this.numSkipLines.Name = "numSkipLines";
			this.numSkipLines.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numSkipLines.RightToLeft")));
			this.numSkipLines.Size = ((System.Drawing.Size)(resources.GetObject("numSkipLines.Size")));
			this.numSkipLines.TabIndex = ((int)(resources.GetObject("numSkipLines.TabIndex")));
			this.numSkipLines.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numSkipLines.TextAlign")));
			this.numSkipLines.ThousandsSeparator = ((bool)(resources.GetObject("numSkipLines.ThousandsSeparator")));
			this.numSkipLines.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numSkipLines.UpDownAlign")));
			this.numSkipLines.Value = new decimal(new int[] {0, 0, 0, 0});
			this.numSkipLines.Visible = ((bool)(resources.GetObject("numSkipLines.Visible")));
			this.numSkipLines.ValueChanged += new System.EventHandler(this.numSkipLines_ValueChanged);
			this.lblSkipLines2.AccessibleDescription = resources.GetString("lblSkipLines2.AccessibleDescription");
			this.lblSkipLines2.AccessibleName = resources.GetString("lblSkipLines2.AccessibleName");
			this.lblSkipLines2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblSkipLines2.Anchor")));
			this.lblSkipLines2.AutoSize = ((bool)(resources.GetObject("lblSkipLines2.AutoSize")));
			this.lblSkipLines2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblSkipLines2.Dock")));
			this.lblSkipLines2.Enabled = ((bool)(resources.GetObject("lblSkipLines2.Enabled")));
			this.lblSkipLines2.Font = ((System.Drawing.Font)(resources.GetObject("lblSkipLines2.Font")));
			this.lblSkipLines2.Image = ((System.Drawing.Image)(resources.GetObject("lblSkipLines2.Image")));
			this.lblSkipLines2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSkipLines2.ImageAlign")));
			this.lblSkipLines2.ImageIndex = ((int)(resources.GetObject("lblSkipLines2.ImageIndex")));
			this.lblSkipLines2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblSkipLines2.ImeMode")));
			this.lblSkipLines2.Location = ((System.Drawing.Point)(resources.GetObject("lblSkipLines2.Location")));
			this.lblSkipLines2.Name = "lblSkipLines2";
			this.lblSkipLines2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblSkipLines2.RightToLeft")));
			this.lblSkipLines2.Size = ((System.Drawing.Size)(resources.GetObject("lblSkipLines2.Size")));
			this.lblSkipLines2.TabIndex = ((int)(resources.GetObject("lblSkipLines2.TabIndex")));
			this.lblSkipLines2.Text = resources.GetString("lblSkipLines2.Text");
			this.lblSkipLines2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSkipLines2.TextAlign")));
			this.lblSkipLines2.Visible = ((bool)(resources.GetObject("lblSkipLines2.Visible")));
			this.chkHeader.AccessibleDescription = resources.GetString("chkHeader.AccessibleDescription");
			this.chkHeader.AccessibleName = resources.GetString("chkHeader.AccessibleName");
			this.chkHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkHeader.Anchor")));
			this.chkHeader.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkHeader.Appearance")));
			this.chkHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkHeader.BackgroundImage")));
			this.chkHeader.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkHeader.CheckAlign")));
			this.chkHeader.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkHeader.Dock")));
			this.chkHeader.Enabled = ((bool)(resources.GetObject("chkHeader.Enabled")));
			this.chkHeader.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkHeader.FlatStyle")));
			this.chkHeader.Font = ((System.Drawing.Font)(resources.GetObject("chkHeader.Font")));
			this.chkHeader.Image = ((System.Drawing.Image)(resources.GetObject("chkHeader.Image")));
			this.chkHeader.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkHeader.ImageAlign")));
			this.chkHeader.ImageIndex = ((int)(resources.GetObject("chkHeader.ImageIndex")));
			this.chkHeader.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkHeader.ImeMode")));
			this.chkHeader.Location = ((System.Drawing.Point)(resources.GetObject("chkHeader.Location")));
			this.chkHeader.Name = "chkHeader";
			this.chkHeader.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkHeader.RightToLeft")));
			this.chkHeader.Size = ((System.Drawing.Size)(resources.GetObject("chkHeader.Size")));
			this.chkHeader.TabIndex = ((int)(resources.GetObject("chkHeader.TabIndex")));
			this.chkHeader.Tag = "";
			this.chkHeader.Text = resources.GetString("chkHeader.Text");
			this.chkHeader.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkHeader.TextAlign")));
			this.chkHeader.Visible = ((bool)(resources.GetObject("chkHeader.Visible")));
			this.chkHeader.CheckedChanged += new System.EventHandler(this.chkHeader_CheckedChanged);
			this.btnCustomize.AccessibleDescription = resources.GetString("btnCustomize.AccessibleDescription");
			this.btnCustomize.AccessibleName = resources.GetString("btnCustomize.AccessibleName");
			this.btnCustomize.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnCustomize.Anchor")));
			this.btnCustomize.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCustomize.BackgroundImage")));
			this.btnCustomize.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnCustomize.Dock")));
			this.btnCustomize.Enabled = ((bool)(resources.GetObject("btnCustomize.Enabled")));
			this.btnCustomize.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnCustomize.FlatStyle")));
			this.btnCustomize.Font = ((System.Drawing.Font)(resources.GetObject("btnCustomize.Font")));
			this.btnCustomize.Image = ((System.Drawing.Image)(resources.GetObject("btnCustomize.Image")));
			this.btnCustomize.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCustomize.ImageAlign")));
			this.btnCustomize.ImageIndex = ((int)(resources.GetObject("btnCustomize.ImageIndex")));
			this.btnCustomize.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnCustomize.ImeMode")));
			this.btnCustomize.Location = ((System.Drawing.Point)(resources.GetObject("btnCustomize.Location")));
			this.btnCustomize.Name = "btnCustomize";
			this.btnCustomize.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnCustomize.RightToLeft")));
			this.btnCustomize.Size = ((System.Drawing.Size)(resources.GetObject("btnCustomize.Size")));
			this.btnCustomize.TabIndex = ((int)(resources.GetObject("btnCustomize.TabIndex")));
			this.btnCustomize.Text = resources.GetString("btnCustomize.Text");
			this.btnCustomize.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCustomize.TextAlign")));
			this.btnCustomize.Visible = ((bool)(resources.GetObject("btnCustomize.Visible")));
			this.btnCustomize.Click += new System.EventHandler(this.btnCustomize_Click);
			this.chkCustomFormat.AccessibleDescription = resources.GetString("chkCustomFormat.AccessibleDescription");
			this.chkCustomFormat.AccessibleName = resources.GetString("chkCustomFormat.AccessibleName");
			this.chkCustomFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkCustomFormat.Anchor")));
			this.chkCustomFormat.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkCustomFormat.Appearance")));
			this.chkCustomFormat.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkCustomFormat.BackgroundImage")));
			this.chkCustomFormat.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkCustomFormat.CheckAlign")));
			this.chkCustomFormat.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkCustomFormat.Dock")));
			this.chkCustomFormat.Enabled = ((bool)(resources.GetObject("chkCustomFormat.Enabled")));
			this.chkCustomFormat.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkCustomFormat.FlatStyle")));
			this.chkCustomFormat.Font = ((System.Drawing.Font)(resources.GetObject("chkCustomFormat.Font")));
			this.chkCustomFormat.Image = ((System.Drawing.Image)(resources.GetObject("chkCustomFormat.Image")));
			this.chkCustomFormat.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkCustomFormat.ImageAlign")));
			this.chkCustomFormat.ImageIndex = ((int)(resources.GetObject("chkCustomFormat.ImageIndex")));
			this.chkCustomFormat.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkCustomFormat.ImeMode")));
			this.chkCustomFormat.Location = ((System.Drawing.Point)(resources.GetObject("chkCustomFormat.Location")));
			this.chkCustomFormat.Name = "chkCustomFormat";
			this.chkCustomFormat.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkCustomFormat.RightToLeft")));
			this.chkCustomFormat.Size = ((System.Drawing.Size)(resources.GetObject("chkCustomFormat.Size")));
			this.chkCustomFormat.TabIndex = ((int)(resources.GetObject("chkCustomFormat.TabIndex")));
			this.chkCustomFormat.Tag = "";
			this.chkCustomFormat.Text = resources.GetString("chkCustomFormat.Text");
			this.chkCustomFormat.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkCustomFormat.TextAlign")));
			this.chkCustomFormat.Visible = ((bool)(resources.GetObject("chkCustomFormat.Visible")));
			this.chkCustomFormat.CheckedChanged += new System.EventHandler(this.chkCustomFormat_CheckedChanged);
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.chkCustomFormat);
			this.Controls.Add(this.btnCustomize);
			this.Controls.Add(this.chkHeader);
			this.Controls.Add(this.lblSkipLines2);
			this.Controls.Add(this.numSkipLines);
			this.Controls.Add(this.lblSkipLines);
			this.Controls.Add(this.panelFilePreview);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "pnlImportTextFile";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.lblPath, 0);
			this.Controls.SetChildIndex(this.txtFilePath, 0);
			this.Controls.SetChildIndex(this.btnBrowseForFile, 0);
			this.Controls.SetChildIndex(this.panelFilePreview, 0);
			this.Controls.SetChildIndex(this.lblSkipLines, 0);
			this.Controls.SetChildIndex(this.numSkipLines, 0);
			this.Controls.SetChildIndex(this.lblSkipLines2, 0);
			this.Controls.SetChildIndex(this.chkHeader, 0);
			this.Controls.SetChildIndex(this.btnCustomize, 0);
			this.Controls.SetChildIndex(this.chkCustomFormat, 0);
			((System.ComponentModel.ISupportInitialize)(this.numSkipLines)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion Component Designer generated code

		#region Wizard methods

		/// <summary>
		/// Reads a file and sets the preview.
		/// </summary>
		private bool ReadFile(string filename, out ReadFileSteps iReadFileStep)
		{
			bool fOk = true;
			// The step starts as rfReadError, so an exception thrown before any branch below
			// leaves the caller with a read-error result.
			iReadFileStep = ReadFileSteps.rfReadError;

			using (FunctionProfiler profiler = new FunctionProfiler("pnlImportDelimitedFile::ReadFile"))
			{
				DataFileLoader.ImportErrorHandler importErrorHandler = new DataFileLoader.ImportErrorHandler(DataLoader_ImportError);
				// The handler is attached only for this preview read and removed after the try
				// block, so loader errors raised during the read show up through
				// DataLoader_ImportError on this panel.
				DataLoader.ImportError += importErrorHandler;

				try
				{
					using (new WaitCursor(this.ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("textWaitLoadFilePreview")))
					{
						this.panelFilePreview.FilePreview.Clear();
						this.panelFilePreview.FilePreview = ((TextFileLoader) DataLoader).LoadFilePreview(filename);
						// The binary flag is taken from the loader right after the preview,
						// because PostSelectFile reads IsBinary to decide whether to ask the user.
						_isbinary = ((TextFileLoader) DataLoader).IsBinary;

						// An empty preview counts as a successful read for the step value but
						// returns false, so PostSelectFile skips the binary check for it.
						if (panelFilePreview.FilePreview.Count == 0)
						{
							WaitCursor.Stop();
							SetError(panelFilePreview, "errorEmptyFile", "panelEmptyFile", true);
							LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.DATA_FILE_IS_EMPTY, filename);
							fOk = false;
							iReadFileStep = ReadFileSteps.rfFileEmpty;
						}
						else
						{
							LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.DATA_FILE_LOADED, filename);
							// Only a non-empty preview reaches CompleteFileRead, which clamps the
							// skip and header settings to the new line count.
							CompleteFileRead();
							iReadFileStep = ReadFileSteps.rfFileOk;
						}
					}
				}
				catch (Exception)
				{
					fOk = false;
					iReadFileStep = ReadFileSteps.rfReadError;
					panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelErrorRead");
				}

				DataLoader.ImportError -= importErrorHandler;
			}

			return fOk;
		}

		/// <summary>
		/// This method is invoked by the base class after the user selects
		/// a file to import via the Browse For File dialog.
		/// </summary>
		protected override void PostSelectFile()
		{
			Validator.SetError(chkHeader, "");
			PostSelectFileSteps iStep = PostSelectFileSteps.psFileRead;
			ReadFileSteps iReadFileStep = ReadFileSteps.rfReadError;

			// if the view already exists, we must reject this one
			if (pnlImportBase.Files.Contains(FilePath))
			{
				// A duplicate is rejected before any read, so iReadFileStep keeps its rfReadError
				// value, and the other panels branch on iStep first.
				iStep = PostSelectFileSteps.psDuplicateFile;
				SetError(panelFilePreview, "errorDuplicateFile", "panelDuplicateFile", true);
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.FILE_ALREADY_EXISTS, FilePath);
			}
			else
			{
				if (ReadFile(FilePath, out iReadFileStep))
				{
					iStep = PostSelectFileSteps.psFileRead;

					// check if this is a binary file
					if (IsBinary)
					{
						LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.PROMPT_DATA_FILE_IS_BINARY, FilePath);

						// Answering No keeps the preview but replaces its error text with the
						// binary message, which SetFileValidator later turns into the
						// errorBinaryFile validator error.
						if (baseMessageBox.Show(this.ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("promptBinaryFile"), MessageBoxButtons.YesNo,
							MessageBoxIcon.Question) == DialogResult.No)
						{
							LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.CANCELLED_DATA_FILE_IS_BINARY);
							panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelBinaryFile");
							iStep = PostSelectFileSteps.psBinaryFileRejected;
						}
						else
						{
							LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ACCEPTED_DATA_FILE_IS_BINARY);
							iStep = PostSelectFileSteps.psBinaryFileAccepted;
						}
					}
				}
			}

			UpdateControls();

			// trigger validation processing
			FileName = FilePath;
			// The validator is set after UpdateControls so that it sees the FileStatus set during
			// the read.
			SetFileValidator();

			// update the preview control for pnlImportTextFile panels
			for (int i = 0; i < pnlImportBase.Panels.Length; i++)
			{
				// Every other text panel gets this panel's result. The step values tell it which
				// error text to show without opening the file again.
				if (this != pnlImportBase.Panels[i] && pnlImportBase.Panels[i] is pnlImportTextFile)
				{
					((pnlImportTextFile) pnlImportBase.Panels[i]).SelectFileFromOtherPanel(this, FilePath, iStep,
						iReadFileStep);
				}
			}
		}

		/// <summary>
		/// This method is called by the other panel if this panel does not
		/// already contain the specified file.
		/// </summary>
		/// <remarks>
		/// We cannot have two import file dialogs with the same file.  However, we have grids and
		/// the same import file can be applied to each view independently.  This does create a problem
		/// because all settings must be applied to all the import panels for the chosen file.
		/// </remarks>
		/// <param name="sourcePanel">The panel the user has chosen the file from.</param>
		/// <param name="filepath">The full path of the file that was chosen.</param>
		/// <param name="iStep">Indicates what the result of the user's selection was.</param>
		/// <param name="iReadFileStep">Indicates what the result was of the initial file read.</param>
		private void SelectFileFromOtherPanel(pnlImportTextFile sourcePanel, string filepath, PostSelectFileSteps iStep,
			ReadFileSteps iReadFileStep)
		{
			// need to actually set the file path to avoid text binding
			FilePath = filepath;
			Validator.SetError(chkHeader, "");

			if (iStep == PostSelectFileSteps.psDuplicateFile)
			{
				SetError(panelFilePreview, "errorDuplicateFile", "panelDuplicateFile", false);
			}
			else if (iReadFileStep == ReadFileSteps.rfReadError)
			{
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelErrorRead");
			}
			else
			{
				// The preview list is taken from the source panel, so both panels hold the same
				// list and not a copy.
				panelFilePreview.FilePreview = sourcePanel.panelFilePreview.FilePreview;
				_isbinary = sourcePanel.IsBinary;

				// Empty and good reads repeat the source panel's final steps locally. A good read
				// still calls CompleteFileRead because each panel has its own skip and header
				// controls.
				if (iReadFileStep == ReadFileSteps.rfFileEmpty)
				{
					SetError(panelFilePreview, "errorEmptyFile", "panelEmptyFile", false);
				}
				else if (iReadFileStep == ReadFileSteps.rfFileOk)
				{
					CompleteFileRead();
				}

				if (iStep == PostSelectFileSteps.psBinaryFileRejected)
				{
					panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelBinaryFile");
				}
			}

			UpdateControls();

			// trigger validation processing
			FileName = FilePath;
			SetFileValidator();
		}

		/// <summary>
		/// Base class method implementation.
		/// </summary>
		/// <returns></returns>
		public override bool ValidateData()
		{
			if (!base.ValidateData())
			{
				return false;
			}

			string strError = Validator.GetError(btnBrowseForFile);
			if (strError.Length > 0)
			{
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_FILE_NOT_VALID);
				baseMessageBox.Show(this.ParentForm, strError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				btnBrowseForFile.Focus();

				return false;
			}

			// At least one data line must remain after the skipped lines and the header. With 5
			// preview lines, skip 4 and the header checked, 4 + 1 >= 5 fails, while skip 3 passes.
			if (SkipLines + (chkHeader.Checked ? 1 : 0) >= panelFilePreview.FilePreview.Count)
			{
				strError = SetError(null, "errorSkipLines", null, false);
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_TOO_MANY_SKIPPED_LINES, SkipLines,
					panelFilePreview.FilePreview.Count);
			}

			// The skip error is stored on chkHeader, and the change handlers clear it again when
			// the user adjusts either control.
			Validator.SetError(chkHeader, strError);

			if (strError.Length > 0)
			{
				baseMessageBox.Show(this.ParentForm, strError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				// Selecting the digits of the current value lets the user type over it straight
				// away.
				numSkipLines.Select(0, SkipLines.ToString().Length);
				numSkipLines.Focus();

				return false;
			}

			return true;
		}

		#endregion Wizard methods

		#endregion Protected methods

		#region Private methods

		/// <summary>
		/// After a file is selected, we need to reset controls to the default values.
		/// </summary>
		private void CompleteFileRead()
		{
			panelFilePreview.FileStatus = ctlFilePreview.FileStatusEnum.StatusOk;

			// A new file can be shorter than the last one. For example, skip 3 with a 3-line file
			// gives 3 >= 3, so both controls go back to skip 0 with no header.
			if (numSkipLines.Value + (chkHeader.Checked ? 1 : 0) >= panelFilePreview.FilePreview.Count)
			{
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.PREVIOUS_LINES_INVALID,
					numSkipLines.Value, chkHeader.Checked, panelFilePreview.FilePreview.Count);

				// The change handlers return early while ResettingControls.Value is true, so this
				// reset does not log or clear errors, and the values are pushed by the calls below
				// instead.
				using(new BooleanHolder(ResettingControls))
				{
					numSkipLines.Value = 0;
					chkHeader.Checked = false;
				}
			}

			SetSkipLines();
			SetUseHeader();
			// The maximum is set after the header flag, because it depends on chkHeader. After the
			// reset above, the value is always below the new maximum, so lowering the maximum does
			// not move it.
			SetSkipLinesMaximum();

			// These hooks run last, so a derived panel's settings are applied on top of the reset
			// values.
			ApplyAdditionalSettings();
			ApplyLastFileSettings();
		}

		private void UpdateControls()
		{
			lblSkipLines.Enabled = lblSkipLines2.Enabled = numSkipLines.Enabled = chkHeader.Enabled = 
				chkCustomFormat.Enabled = (panelFilePreview.FileStatus == ctlFilePreview.FileStatusEnum.StatusOk);

			// Customize needs both a good file and the custom-format box checked. The other
			// options need only a good file.
			btnCustomize.Enabled = (panelFilePreview.FileStatus == ctlFilePreview.FileStatusEnum.StatusOk) && chkCustomFormat.Checked;
		}

		/// <summary>
		/// Changes SkipLines property based on what was selected in the number control.
		/// </summary>
		private void numSkipLines_ValueChanged(object sender, EventArgs e)
		{
			if (ResettingControls.Value)
			{
				return;
			}

			SetSkipLines();
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.SET_SKIPPED_LINES, SkipLines);
			Validator.SetError(chkHeader, "");
		}

		/// <summary>
		/// Changes UseHeader property based on what was selected in the check box.
		/// </summary>
		private void chkHeader_CheckedChanged(object sender, EventArgs e)
		{
			if (ResettingControls.Value)
			{
				return;
			}

			SetUseHeader();
			SetSkipLinesMaximum();
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.SET_USE_HEADER_FLAG, LoggerWrapper.LogText(UseHeader ? LOGMESSAGE.ON : LOGMESSAGE.OFF));
			Validator.SetError(chkHeader, "");
		}

		private void chkCustomFormat_CheckedChanged(object sender, EventArgs e)
		{
			if (ResettingControls.Value)
			{
				return;
			}

			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.SET_CUSTOM_FORMAT_FLAG, LoggerWrapper.LogText(CustomFormat ? LOGMESSAGE.ON : LOGMESSAGE.OFF));
			// UpdateControls has to run before PerformClick, because Windows Forms ignores
			// PerformClick on a button that cannot be selected, and btnCustomize is enabled only
			// once the box is checked.
			UpdateControls();

			if (CustomFormat)
			{
				btnCustomize.PerformClick();
			}
		}

		private void SetSkipLines()
		{
			SkipLines = (int) numSkipLines.Value;
		}

		private void SetUseHeader()
		{
			UseHeader = chkHeader.Checked;
		}

		public override void LogEndImport(bool bSuccess)
		{
			if (bSuccess)
			{
				LoggerWrapper.LogScarce(pnlImportBase.Logger, LOGMESSAGE.DATA_SUCCESSFULLY_IMPORTED, FilePath);
			}
			else
			{
				LoggerWrapper.LogScarce(pnlImportBase.Logger, LOGMESSAGE.IMPORT_CANCELLED, FilePath);	
			}
		}

		public override bool ImportData()
		{
			try
			{
				TextFileLoader loader = (TextFileLoader) DataLoader;

				// The locale is reset first so that separators from an earlier import with custom
				// format do not carry over. Custom values are applied only when the box is checked
				// and a value has been stored.
				loader.ResetLocale();

				if (CustomFormat)
				{
					// only change the numeric separators if they are different from the current values
					if (_decimalSeparator != null)
					{
						loader.NumberDecimalSeparator = _decimalSeparator;
					}

					if (_groupSeparator != null)
					{
						loader.NumberGroupSeparator = _groupSeparator;
					}
				}

				LoggerWrapper.LogScarce(pnlImportBase.Logger, LOGMESSAGE.IMPORT_PARAMETERS, Thread.CurrentThread.CurrentCulture.EnglishName,
					loader.NumberDecimalSeparator, loader.NumberGroupSeparator);

				return loader.ImportData(FilePath);
			}
			catch (Exception ex)
			{
				// On failure the page is marked as a read error and the validator updated before
				// the exception is rethrown to the caller.
				panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelErrorRead");
				UpdateControls();
				SetFileValidator();
				throw ex;
			}
		}

		private void SetSkipLinesMaximum()
		{
			// The ceiling leaves room for the header line. With 10 preview lines and the header
			// checked, skip can go up to 9.
			numSkipLines.Maximum = panelFilePreview.FilePreview.Count - (chkHeader.Checked ? 1 : 0);
		}

		/// <summary>
		/// Event handler for DataLoader class import errors.
		/// </summary>
		private void DataLoader_ImportError(ERRORCODE error, string errorData, Exception e)
		{
			// Reports a loader error raised in the middle of a read. It marks the preview with the
			// read-error text that SetFileValidator maps to errorReadFile, then shows the error.
			WaitCursor.Stop();
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ERROR_LOADING_DATA_FILE, error, errorData, e.Message, e.StackTrace);

			panelFilePreview.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString("panelErrorRead");
			baseMessageBox.ShowError(this.ParentForm, (Mapper.ERRORCODE)error, pnlImportBase.AppStatus, errorData, e);
		}

		private void SetFileValidator()
		{
			string message = string.Empty;

			// configure the validator
			if (panelFilePreview.FileStatus != ctlFilePreview.FileStatusEnum.StatusOk)
			{
				// The message is chosen by comparing the preview's error text with the resource
				// strings set elsewhere on this page. Any other text, such as panelNoFile, leaves
				// the message empty, and a good status always clears the error.
				if (panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelDuplicateFile"))
				{
					message = GlobalFunctions.AssemblyResourceManager.GetString("errorDuplicateFile");
				}
				else if (panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelEmptyFile"))
				{
					message = GlobalFunctions.AssemblyResourceManager.GetString("errorEmptyFile");
				}
				else if (panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelErrorRead"))
				{
					message = GlobalFunctions.AssemblyResourceManager.GetString("errorReadFile");
				}
				else if (panelFilePreview.PreviewErrorText == GlobalFunctions.AssemblyResourceManager.GetString("panelBinaryFile"))
				{
					message = GlobalFunctions.AssemblyResourceManager.GetString("errorBinaryFile");
				}
			}

			Validator.SetError(this.btnBrowseForFile, message);
		}

		protected override void LoadState(System.Runtime.Serialization.IFormatter formatter, MemoryStream stream)
		{
			// Writes skip count, header flag and custom-format flag after the base state, in that
			// order. The matching method reads them back in the same order inside a
			// ResettingControls scope, so the handlers do not fire for restored values.
			base.LoadState(formatter, stream);

			formatter.Serialize(stream, SkipLines);
			formatter.Serialize(stream, UseHeader);
			formatter.Serialize(stream, CustomFormat);
		}

		protected override void SaveState(System.Runtime.Serialization.IFormatter formatter, MemoryStream stream)
		{
			base.SaveState(formatter, stream);

			using(new BooleanHolder(ResettingControls))
			{
				numSkipLines.Value = (int) formatter.Deserialize(stream);
				chkHeader.Checked = (bool) formatter.Deserialize(stream);
				chkCustomFormat.Checked = (bool) formatter.Deserialize(stream);
			}
		}

		/// <summary>
		/// This event handler is called both when this class needs to load it's data AND when
		/// the grid needs to load it's data.
		/// </summary>
		private void Layout_StreamReady(bool bLoading, System.Runtime.Serialization.IFormatter formatter, Stream stream,
			GALVETIX.Common.Logger.Logging.Helpers.FileLoggerHelper logger)
		{
			// Decimal separator first, then group separator, in both directions. A null value
			// means no custom separator, and the loader's own separators are then used.
			if (bLoading)
			{
				_decimalSeparator = (string) formatter.Deserialize(stream);
				_groupSeparator = (string) formatter.Deserialize(stream);
			}
			else
			{
				formatter.Serialize(stream, _decimalSeparator);
				formatter.Serialize(stream, _groupSeparator);
			}
		}

		protected virtual void ApplyLastFileSettings()
		{
			// implemented by derived class
		}

		protected virtual void ApplyAdditionalSettings()
		{
			// implemented by derived class
		}

		private void btnCustomize_Click(object sender, EventArgs e)
		{
			LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.CUSTOMIZE_FORMAT);

			dlgCustomize dlg = new dlgCustomize();
			// The dialog opens with the stored custom separators, or the loader's current ones
			// when none are stored yet.
			dlg.NumberDecimalSeparator = (_decimalSeparator != null) ? _decimalSeparator : ((TextFileLoader) DataLoader).NumberDecimalSeparator;
			dlg.NumberGroupSeparator = (_groupSeparator != null) ? _groupSeparator : ((TextFileLoader) DataLoader).NumberGroupSeparator;
			dlg.Logger = pnlImportBase.Logger;

			if (dlg.ShowDialog(this.ParentForm) == DialogResult.OK)
			{
				_decimalSeparator = dlg.NumberDecimalSeparator;
				_groupSeparator = dlg.NumberGroupSeparator;
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.ACCEPTED_CUSTOMIZE_FORMAT, _decimalSeparator, _groupSeparator);

				// store the separators
				_loader.SaveTo(Constants.cszRegionalOptionsFile, pnlImportBase.Logger);
			}
			else
			{
				LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.CANCELLED_CUSTOMIZE_FORMAT);
			}
		}

		#endregion Private methods

		#region Private Types

		/// <summary>
		/// Values start at 1 and are passed to the other panels to replay this panel's choice for
		/// the file.
		/// </summary>
		private enum PostSelectFileSteps
		{
			psDuplicateFile = 1,
			psFileRead,
			psBinaryFileRejected,
			psBinaryFileAccepted
		};

		/// <summary>
		/// Result of the preview read. rfReadError is also the starting value before any read
		/// happens.
		/// </summary>
		private enum ReadFileSteps
		{
			rfReadError = 1,
			rfFileEmpty,
			rfFileOk
		};

		#endregion Private Types

		#region Private members

		protected ctlFilePreview panelFilePreview;
		protected Label lblSkipLines;
		protected baseNumericUpDown numSkipLines;
		protected Label lblSkipLines2;
		private baseButton btnCustomize;
		protected CheckBox chkHeader;
		protected CheckBox chkCustomFormat;

		private Container components = null;
		private ApplicationDataLoader _loader = null;
		/// <summary>
		/// Null until a value is loaded or chosen in the dialog, and ImportData uses it only when
		/// it is non-null and custom format is checked.
		/// </summary>
		private string _decimalSeparator = null;
		private string _groupSeparator = null;
		/// <summary>
		/// Set by ReadFile from the loader, or copied from the source panel in
		/// SelectFileFromOtherPanel.
		/// </summary>
		protected bool _isbinary = false;

		#endregion Private members
	}

#endregion pnlImportTextFile
}
