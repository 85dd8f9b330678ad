/*
 * Lets the user pick a comma-separated text file by extending the text-file import panel with a
 * comma separator and one extra checkbox for merging consecutive separators. The constructor fixes
 * the loader's separator to a comma. After that, the checkbox state reaches the loader in two
 * ways: its change handler, and ApplyAdditionalSettings, both of which go through
 * SetMergeConsecutive. Checkbox changes are logged unless the ResettingControls flag is set. The
 * checkbox value also passes through the state stream right after the base panel's own state, so
 * the stream order depends on the base call coming first.
 */
namespace GALVETIX.Common.DataLoader
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data;
	using System.Resources;
	using System.Reflection;
	using GALVETIX.Common.Utils;
	using GALVETIX.Common.Logger.Logging.Helpers;
	using GALVETIX.Common.Mapper;
	using GALVETIX.Common.DataParser;

    public class pnlImportCSVFile : pnlImportTextFile
	{
        protected CheckBox chkConsecutive;

        #region Required designer variable.
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        #endregion

		#region construction
		public pnlImportCSVFile()
		{
			InitializeComponent();
            ((TextFileLoader)this.DataLoader).SeparatorSymbols = ",";
		}
		#endregion

		#region properties
		public override string SourceName
		{
			get
			{
                return GlobalFunctions.AssemblyResourceManager.GetString("sourceCSVFile");
			}
		}

		protected override string Filter
		{
			get
			{
                return GlobalFunctions.AssemblyResourceManager.GetString("filterCsvFiles");
			}
		}

		/// <summary>
		/// Gets the data image.
		/// </summary>
		/// <value>The data image.</value>
		public override Image DataImage
		{
			get
			{
				return new Bitmap(GetType().Assembly.GetManifestResourceStream(Constants.cszCSVIcon));
			}
		}

		/// <summary>
		/// The getter reads the checkbox and the setter writes only to the loader, so assigning
		/// leaves the checkbox unchanged and reading never reflects the loader.
		/// </summary>
		private bool MergeConsecutive
		{
			get
			{
                return this.chkConsecutive.Checked;
			}
			set
			{
				((TextFileLoader)this.DataLoader).MergeConsecutive = value;
			}
		}

		#endregion

		#region overrides

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null ) components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GALVETIX.Common.DataLoader.pnlImportCSVFile));
            this.chkConsecutive = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numSkipLines)).BeginInit();
            this.SuspendLayout();
            // 
            // panelFilePreview
            // 
            this.panelFilePreview.AccessibleDescription = null;
            this.panelFilePreview.AccessibleName = null;
            resources.ApplyResources(this.panelFilePreview, "panelFilePreview");
            this.panelFilePreview.BackgroundImage = null;
            this.panelFilePreview.Font = null;
            this.panelFilePreview.Name = "panelFilePreview";
            // 
            // lblSkipLines
            // 
            this.lblSkipLines.AccessibleDescription = null;
            this.lblSkipLines.AccessibleName = null;
            resources.ApplyResources(this.lblSkipLines, "lblSkipLines");
            this.lblSkipLines.Font = null;
            this.lblSkipLines.Name = "lblSkipLines";
            // 
            // numSkipLines
            // 
            this.numSkipLines.AccessibleDescription = null;
            this.numSkipLines.AccessibleName = null;
            resources.ApplyResources(this.numSkipLines, "numSkipLines");
            this.numSkipLines.Font = null;
            this.numSkipLines.Name = "numSkipLines";
            // 
            // lblSkipLines2
            // 
            this.lblSkipLines2.AccessibleDescription = null;
            this.lblSkipLines2.AccessibleName = null;
            resources.ApplyResources(this.lblSkipLines2, "lblSkipLines2");
            this.lblSkipLines2.Font = null;
            this.lblSkipLines2.Name = "lblSkipLines2";
            // 
            // chkHeader
            // 
            this.chkHeader.AccessibleDescription = null;
            this.chkHeader.AccessibleName = null;
            resources.ApplyResources(this.chkHeader, "chkHeader");
            this.chkHeader.BackgroundImage = null;
            this.chkHeader.Font = null;
            this.chkHeader.Name = "chkHeader";
            // 
            // chkCustomFormat
            // 
            this.chkCustomFormat.AccessibleDescription = null;
            this.chkCustomFormat.AccessibleName = null;
            resources.ApplyResources(this.chkCustomFormat, "chkCustomFormat");
            this.chkCustomFormat.BackgroundImage = null;
            this.chkCustomFormat.Font = null;
            this.chkCustomFormat.Name = "chkCustomFormat";
            // 
            // btnBrowseForFile
            // 
            this.btnBrowseForFile.AccessibleDescription = null;
            this.btnBrowseForFile.AccessibleName = null;
            resources.ApplyResources(this.btnBrowseForFile, "btnBrowseForFile");
            this.btnBrowseForFile.BackgroundImage = null;
            this.btnBrowseForFile.Font = null;
            this.btnBrowseForFile.Name = "btnBrowseForFile";
            // 
            // txtFilePath
            // 
            this.txtFilePath.AccessibleDescription = null;
            this.txtFilePath.AccessibleName = null;
            resources.ApplyResources(this.txtFilePath, "txtFilePath");
            this.txtFilePath.BackgroundImage = null;
            this.txtFilePath.Font = null;
            this.txtFilePath.Name = "txtFilePath";
            // 
            // lblPath
            // 
            this.lblPath.AccessibleDescription = null;
            this.lblPath.AccessibleName = null;
            resources.ApplyResources(this.lblPath, "lblPath");
            this.lblPath.Font = null;
            this.lblPath.Name = "lblPath";
            // 
            // chkConsecutive
            // 
            this.chkConsecutive.AccessibleDescription = resources.GetString("chkConsecutive.AccessibleDescription");
            this.chkConsecutive.AccessibleName = resources.GetString("chkConsecutive.AccessibleName");
            this.chkConsecutive.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkConsecutive.Anchor")));
            this.chkConsecutive.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkConsecutive.Appearance")));
            this.chkConsecutive.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkConsecutive.BackgroundImage")));
            this.chkConsecutive.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkConsecutive.CheckAlign")));
            this.chkConsecutive.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkConsecutive.Dock")));
            this.chkConsecutive.Enabled = ((bool)(resources.GetObject("chkConsecutive.Enabled")));
            this.chkConsecutive.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkConsecutive.FlatStyle")));
            this.chkConsecutive.Font = ((System.Drawing.Font)(resources.GetObject("chkConsecutive.Font")));
            this.chkConsecutive.Image = ((System.Drawing.Image)(resources.GetObject("chkConsecutive.Image")));
            this.chkConsecutive.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkConsecutive.ImageAlign")));
            this.chkConsecutive.ImageIndex = ((int)(resources.GetObject("chkConsecutive.ImageIndex")));
            this.chkConsecutive.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkConsecutive.ImeMode")));
            this.chkConsecutive.Location = ((System.Drawing.Point)(resources.GetObject("chkConsecutive.Location")));
            this.chkConsecutive.Name = "chkConsecutive";
            this.chkConsecutive.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkConsecutive.RightToLeft")));
            this.chkConsecutive.Size = ((System.Drawing.Size)(resources.GetObject("chkConsecutive.Size")));
            this.chkConsecutive.TabIndex = ((int)(resources.GetObject("chkConsecutive.TabIndex")));
            this.chkConsecutive.Tag = "";
            this.chkConsecutive.Text = resources.GetString("chkConsecutive.Text");
            this.chkConsecutive.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkConsecutive.TextAlign")));
            this.chkConsecutive.Visible = ((bool)(resources.GetObject("chkConsecutive.Visible")));
            this.chkConsecutive.CheckedChanged += new System.EventHandler(this.chkConsecutive_CheckedChanged);
            // 
            // pnlImportCSVFile
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.chkConsecutive);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "pnlImportCSVFile";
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
            this.Controls.SetChildIndex(this.chkCustomFormat, 0);
            this.Controls.SetChildIndex(this.chkConsecutive, 0);
            ((System.ComponentModel.ISupportInitialize)(this.numSkipLines)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion

		/// <summary>
		/// Logs the begin import.
		/// </summary>
		public override void LogBeginImport()
		{
			LoggerWrapper.LogScarce(Logger, LOGMESSAGE.IMPORTING_CSV_FILE, FilePath);
		}

		/// <summary>
		/// Determines whether the specified file name good for file.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <returns>
		/// 	<c>true</c> if the specified file name is good for file; otherwise, <c>false</c>.
		/// </returns>
		public override bool IsGoodForFile(string fileName)
		{
			FileInfo fileInfo = new FileInfo(fileName);
			// Upper-casing both sides makes the test case-insensitive, so "data.CSV" matches,
			// while a name without an extension gives an empty Extension and fails.
			return (fileInfo.Extension.ToUpper() == Constants.cszExtensionCSV.ToUpper());
		}

		private void chkConsecutive_CheckedChanged(object sender, System.EventArgs e)
		{
			// Returns before pushing to the loader or logging whenever the ResettingControls flag
			// is set.
			if (ResettingControls.Value) return;
			SetMergeConsecutive();
			// The logged state comes from MergeConsecutive, which reads the checkbox rather than
			// the loader.
			LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.SET_CONSECUTIVE_COMMAS_FLAG, (MergeConsecutive) ? LoggerWrapper.LogText(LOGMESSAGE.ON) : LoggerWrapper.LogText(LOGMESSAGE.OFF));
		}

		protected override void ApplyAdditionalSettings()
		{
			// Copies the current checkbox value to the loader, so the loader matches the UI even
			// when no CheckedChanged event fired.
			SetMergeConsecutive();
		}

		private void SetMergeConsecutive()
		{
            MergeConsecutive = this.chkConsecutive.Checked;
		}

		protected override void LoadState(System.Runtime.Serialization.IFormatter formatter, System.IO.MemoryStream stream)
		{
			base.LoadState(formatter, stream);
			formatter.Serialize(stream, MergeConsecutive);
		}

		protected override void SaveState(System.Runtime.Serialization.IFormatter formatter, System.IO.MemoryStream stream)
		{
			base.SaveState(formatter, stream);
			using(new BooleanHolder(ResettingControls))
                this.chkConsecutive.Checked = (bool)formatter.Deserialize(stream);
		}
        #endregion
    }
}
