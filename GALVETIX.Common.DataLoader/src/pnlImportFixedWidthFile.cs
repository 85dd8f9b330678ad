/*
 * Sets up the fixed-width step of the import wizard. Column-break events from the preview control
 * are logged here, and a failed add or remove also shows a warning box. On import, the preview's
 * break positions go to the text loader before the shared import runs. The preview width and the
 * break list are written to and read from the state stream after the base class's state. When the
 * last file settings are applied, the saved breaks are reused if the width matches; otherwise new
 * breaks are built from the whitespace in the widest line.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization;

using GALVETIX.Common;
using GALVETIX.Common.Mapper;
using GALVETIX.Common.GUI.Controls;
using GALVETIX.Common.Logger;
using GALVETIX.Common.Logger.Logging.Helpers;
using GALVETIX.Common.GUI.Dialogs;
using GALVETIX.Common.DataParser;

namespace GALVETIX.Common.DataLoader
{
    /// <summary>
    /// Summary description for pnlImportFixedWidthFile.
    /// </summary>
    public class pnlImportFixedWidthFile : pnlImportTextFile
    {
        /// <summary>
        /// Adds fixed-width handling to the text-file import panel: a group of mouse instructions,
        /// logging for the preview's column-break events, and hooks into the base import and state
        /// steps. Two fields are shared across calls: SaveState fills LastMaxTextChars and
        /// LastRulerPositions, and ApplyLastFileSettings reads them later. Saved breaks can only be
        /// reused if SaveState has run before ApplyLastFileSettings. The preview's RulerPositions
        /// are the one set of breaks that the user edits, that gets rebuilt from whitespace, and
        /// that ImportData passes to the loader. UpdateControls runs in the constructor and again
        /// after each file selection.
        /// </summary>
        private System.Windows.Forms.Label lblInstructions;
        private System.Windows.Forms.Label lblCreateBreak;
        private System.Windows.Forms.Label lblDeleteBreak;
        private System.Windows.Forms.Label lblMoveBreak;
        private System.Windows.Forms.GroupBox grpMouseInstructions;
        private System.Windows.Forms.Label lblSelectBreak;
        /// <summary>
        /// Stays null unless designer components are added, which is why Dispose checks it before
        /// disposing.
        /// </summary>
        private System.ComponentModel.Container		components = null;

        public pnlImportFixedWidthFile()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Handlers are attached after InitializeComponent has configured panelFilePreview.
            panelFilePreview.ColumnBreakAdded += new ctlFilePreview.ColumnBreakAddedHandler(panelFilePreview_ColumnBreakAdded);
            panelFilePreview.ColumnBreakAddError += new ctlFilePreview.ColumnBreakAddErrorHandler(panelFilePreview_ColumnBreakAddError);
            panelFilePreview.ColumnBreakRemoved += new ctlFilePreview.ColumnBreakRemovedHandler(panelFilePreview_ColumnBreakRemoved);
            panelFilePreview.ColumnBreakRemoveError += new ctlFilePreview.ColumnBreakRemoveErrorHandler(panelFilePreview_ColumnBreakRemoveError);
            panelFilePreview.ColumnBreakMoved += new ctlFilePreview.ColumnBreakMovedHandler(panelFilePreview_ColumnBreakMoved);

            // The mouse instructions start disabled unless the preview already reports a valid
            // file.
            this.UpdateControls();
        }

        #region properties
        /// <summary>
        /// Reads the localized name from the assembly resources on every get, with no caching.
        /// </summary>
        public override string SourceName
        {
            get
            {
                return GlobalFunctions.AssemblyResourceManager.GetString("sourceFixedWidthFile");
            }
        }

        public override System.Drawing.Image DataImage
        {
            // Each read builds a new Bitmap from the embedded icon stream.
            get { return new Bitmap(this.GetType().Assembly.GetManifestResourceStream(Constants.cszFixedLengthIcon)); }
        }

        /// <summary>
        /// Holds -1 until SaveState reads a width from the stream, so a comparison made before then
        /// only matches a preview width of -1.
        /// </summary>
        int _nFixedTextMax = -1;
        /// <summary>
        /// Only ApplyLastFileSettings reads this, comparing it with the preview's current
        /// MaxTextChars.
        /// </summary>
        private int LastMaxTextChars
        {
            get
            {
                return _nFixedTextMax;
            }
            set
            {
                _nFixedTextMax = value;
            }
        }

        /// <summary>
        /// Starts empty and is replaced wholesale by SaveState; ApplyLastFileSettings clones it
        /// rather than handing it to the preview.
        /// </summary>
        ArrayList _rulerPositions = new ArrayList();
        /// <summary>
        /// Only the equal-width branch of ApplyLastFileSettings reads this, and it reads a clone.
        /// </summary>
        private ArrayList LastRulerPositions
        {
            get
            {
                return _rulerPositions;
            }
            set
            {
                _rulerPositions = value;
            }
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            // The base class is disposed in both cases, whether disposing is true or false.
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(pnlImportFixedWidthFile));
            this.lblInstructions = new System.Windows.Forms.Label();
            this.lblCreateBreak = new System.Windows.Forms.Label();
            this.lblDeleteBreak = new System.Windows.Forms.Label();
            this.lblMoveBreak = new System.Windows.Forms.Label();
            this.grpMouseInstructions = new System.Windows.Forms.GroupBox();
            this.lblSelectBreak = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numSkipLines)).BeginInit();
            this.grpMouseInstructions.SuspendLayout();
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
            this.panelFilePreview.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelFilePreview.Dock")));
            this.panelFilePreview.Enabled = ((bool)(resources.GetObject("panelFilePreview.Enabled")));
            this.panelFilePreview.Font = ((System.Drawing.Font)(resources.GetObject("panelFilePreview.Font")));
            this.panelFilePreview.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelFilePreview.ImeMode")));
            this.panelFilePreview.Location = ((System.Drawing.Point)(resources.GetObject("panelFilePreview.Location")));
            this.panelFilePreview.Name = "panelFilePreview";
            this.panelFilePreview.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelFilePreview.RightToLeft")));
            this.panelFilePreview.ShowRuler = true;
            this.panelFilePreview.Size = ((System.Drawing.Size)(resources.GetObject("panelFilePreview.Size")));
            this.panelFilePreview.TabIndex = ((int)(resources.GetObject("panelFilePreview.TabIndex")));
            this.panelFilePreview.Visible = ((bool)(resources.GetObject("panelFilePreview.Visible")));
            // 
            // lblSkipLines
            // 
            this.lblSkipLines.AccessibleDescription = ((string)(resources.GetObject("lblSkipLines.AccessibleDescription")));
            this.lblSkipLines.AccessibleName = ((string)(resources.GetObject("lblSkipLines.AccessibleName")));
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
            // 
            // numSkipLines
            // 
            this.numSkipLines.AccessibleDescription = ((string)(resources.GetObject("numSkipLines.AccessibleDescription")));
            this.numSkipLines.AccessibleName = ((string)(resources.GetObject("numSkipLines.AccessibleName")));
            this.numSkipLines.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numSkipLines.Anchor")));
            this.numSkipLines.ContextMenu = null;
            this.numSkipLines.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numSkipLines.Dock")));
            this.numSkipLines.Enabled = ((bool)(resources.GetObject("numSkipLines.Enabled")));
            this.numSkipLines.Font = ((System.Drawing.Font)(resources.GetObject("numSkipLines.Font")));
            this.numSkipLines.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numSkipLines.ImeMode")));
            this.numSkipLines.IncrementAlternate = ((decimal)(resources.GetObject("numSkipLines.IncrementAlternate")));
            this.numSkipLines.Location = ((System.Drawing.Point)(resources.GetObject("numSkipLines.Location")));
            this.numSkipLines.Maximum = ((decimal)(resources.GetObject("numSkipLines.Maximum")));
            this.numSkipLines.Minimum = ((decimal)(resources.GetObject("numSkipLines.Minimum")));
            this.numSkipLines.Name = "numSkipLines";
            this.numSkipLines.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numSkipLines.RightToLeft")));
            this.numSkipLines.Size = ((System.Drawing.Size)(resources.GetObject("numSkipLines.Size")));
            this.numSkipLines.TabIndex = ((int)(resources.GetObject("numSkipLines.TabIndex")));
            this.numSkipLines.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numSkipLines.TextAlign")));
            this.numSkipLines.ThousandsSeparator = ((bool)(resources.GetObject("numSkipLines.ThousandsSeparator")));
            this.numSkipLines.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numSkipLines.UpDownAlign")));
            this.numSkipLines.Visible = ((bool)(resources.GetObject("numSkipLines.Visible")));
            // 
            // lblSkipLines2
            // 
            this.lblSkipLines2.AccessibleDescription = ((string)(resources.GetObject("lblSkipLines2.AccessibleDescription")));
            this.lblSkipLines2.AccessibleName = ((string)(resources.GetObject("lblSkipLines2.AccessibleName")));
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
            // 
            // chkHeader
            // 
            this.chkHeader.AccessibleDescription = ((string)(resources.GetObject("chkHeader.AccessibleDescription")));
            this.chkHeader.AccessibleName = ((string)(resources.GetObject("chkHeader.AccessibleName")));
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
            this.chkHeader.Text = resources.GetString("chkHeader.Text");
            this.chkHeader.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkHeader.TextAlign")));
            this.chkHeader.Visible = ((bool)(resources.GetObject("chkHeader.Visible")));
            // 
            // chkCustomFormat
            // 
            this.chkCustomFormat.AccessibleDescription = ((string)(resources.GetObject("chkCustomFormat.AccessibleDescription")));
            this.chkCustomFormat.AccessibleName = ((string)(resources.GetObject("chkCustomFormat.AccessibleName")));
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
            this.chkCustomFormat.TabStop = false;
            this.chkCustomFormat.Text = resources.GetString("chkCustomFormat.Text");
            this.chkCustomFormat.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkCustomFormat.TextAlign")));
            this.chkCustomFormat.Visible = ((bool)(resources.GetObject("chkCustomFormat.Visible")));
            // 
            // btnBrowseForFile
            // 
            this.btnBrowseForFile.AccessibleDescription = ((string)(resources.GetObject("btnBrowseForFile.AccessibleDescription")));
            this.btnBrowseForFile.AccessibleName = ((string)(resources.GetObject("btnBrowseForFile.AccessibleName")));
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
            // 
            // txtFilePath
            // 
            this.txtFilePath.AccessibleDescription = ((string)(resources.GetObject("txtFilePath.AccessibleDescription")));
            this.txtFilePath.AccessibleName = ((string)(resources.GetObject("txtFilePath.AccessibleName")));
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
            this.txtFilePath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtFilePath.RightToLeft")));
            this.txtFilePath.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtFilePath.ScrollBars")));
            this.txtFilePath.Size = ((System.Drawing.Size)(resources.GetObject("txtFilePath.Size")));
            this.txtFilePath.TabIndex = ((int)(resources.GetObject("txtFilePath.TabIndex")));
            this.txtFilePath.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtFilePath.TextAlign")));
            this.txtFilePath.Visible = ((bool)(resources.GetObject("txtFilePath.Visible")));
            this.txtFilePath.WordWrap = ((bool)(resources.GetObject("txtFilePath.WordWrap")));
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
            // lblInstructions
            // 
            this.lblInstructions.AccessibleDescription = ((string)(resources.GetObject("lblInstructions.AccessibleDescription")));
            this.lblInstructions.AccessibleName = ((string)(resources.GetObject("lblInstructions.AccessibleName")));
            this.lblInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblInstructions.Anchor")));
            this.lblInstructions.AutoSize = ((bool)(resources.GetObject("lblInstructions.AutoSize")));
            this.lblInstructions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblInstructions.Dock")));
            this.lblInstructions.Enabled = ((bool)(resources.GetObject("lblInstructions.Enabled")));
            this.lblInstructions.Font = ((System.Drawing.Font)(resources.GetObject("lblInstructions.Font")));
            this.lblInstructions.Image = ((System.Drawing.Image)(resources.GetObject("lblInstructions.Image")));
            this.lblInstructions.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblInstructions.ImageAlign")));
            this.lblInstructions.ImageIndex = ((int)(resources.GetObject("lblInstructions.ImageIndex")));
            this.lblInstructions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblInstructions.ImeMode")));
            this.lblInstructions.Location = ((System.Drawing.Point)(resources.GetObject("lblInstructions.Location")));
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblInstructions.RightToLeft")));
            this.lblInstructions.Size = ((System.Drawing.Size)(resources.GetObject("lblInstructions.Size")));
            this.lblInstructions.TabIndex = ((int)(resources.GetObject("lblInstructions.TabIndex")));
            this.lblInstructions.Text = resources.GetString("lblInstructions.Text");
            this.lblInstructions.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblInstructions.TextAlign")));
            this.lblInstructions.Visible = ((bool)(resources.GetObject("lblInstructions.Visible")));
            // 
            // lblCreateBreak
            // 
            this.lblCreateBreak.AccessibleDescription = ((string)(resources.GetObject("lblCreateBreak.AccessibleDescription")));
            this.lblCreateBreak.AccessibleName = ((string)(resources.GetObject("lblCreateBreak.AccessibleName")));
            this.lblCreateBreak.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblCreateBreak.Anchor")));
            this.lblCreateBreak.AutoSize = ((bool)(resources.GetObject("lblCreateBreak.AutoSize")));
            this.lblCreateBreak.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblCreateBreak.Dock")));
            this.lblCreateBreak.Enabled = ((bool)(resources.GetObject("lblCreateBreak.Enabled")));
            this.lblCreateBreak.Font = ((System.Drawing.Font)(resources.GetObject("lblCreateBreak.Font")));
            this.lblCreateBreak.Image = ((System.Drawing.Image)(resources.GetObject("lblCreateBreak.Image")));
            this.lblCreateBreak.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCreateBreak.ImageAlign")));
            this.lblCreateBreak.ImageIndex = ((int)(resources.GetObject("lblCreateBreak.ImageIndex")));
            this.lblCreateBreak.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblCreateBreak.ImeMode")));
            this.lblCreateBreak.Location = ((System.Drawing.Point)(resources.GetObject("lblCreateBreak.Location")));
            this.lblCreateBreak.Name = "lblCreateBreak";
            this.lblCreateBreak.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblCreateBreak.RightToLeft")));
            this.lblCreateBreak.Size = ((System.Drawing.Size)(resources.GetObject("lblCreateBreak.Size")));
            this.lblCreateBreak.TabIndex = ((int)(resources.GetObject("lblCreateBreak.TabIndex")));
            this.lblCreateBreak.Text = resources.GetString("lblCreateBreak.Text");
            this.lblCreateBreak.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCreateBreak.TextAlign")));
            this.lblCreateBreak.Visible = ((bool)(resources.GetObject("lblCreateBreak.Visible")));
            // 
            // lblDeleteBreak
            // 
            this.lblDeleteBreak.AccessibleDescription = ((string)(resources.GetObject("lblDeleteBreak.AccessibleDescription")));
            this.lblDeleteBreak.AccessibleName = ((string)(resources.GetObject("lblDeleteBreak.AccessibleName")));
            this.lblDeleteBreak.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDeleteBreak.Anchor")));
            this.lblDeleteBreak.AutoSize = ((bool)(resources.GetObject("lblDeleteBreak.AutoSize")));
            this.lblDeleteBreak.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDeleteBreak.Dock")));
            this.lblDeleteBreak.Enabled = ((bool)(resources.GetObject("lblDeleteBreak.Enabled")));
            this.lblDeleteBreak.Font = ((System.Drawing.Font)(resources.GetObject("lblDeleteBreak.Font")));
            this.lblDeleteBreak.Image = ((System.Drawing.Image)(resources.GetObject("lblDeleteBreak.Image")));
            this.lblDeleteBreak.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDeleteBreak.ImageAlign")));
            this.lblDeleteBreak.ImageIndex = ((int)(resources.GetObject("lblDeleteBreak.ImageIndex")));
            this.lblDeleteBreak.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDeleteBreak.ImeMode")));
            this.lblDeleteBreak.Location = ((System.Drawing.Point)(resources.GetObject("lblDeleteBreak.Location")));
            this.lblDeleteBreak.Name = "lblDeleteBreak";
            this.lblDeleteBreak.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDeleteBreak.RightToLeft")));
            this.lblDeleteBreak.Size = ((System.Drawing.Size)(resources.GetObject("lblDeleteBreak.Size")));
            this.lblDeleteBreak.TabIndex = ((int)(resources.GetObject("lblDeleteBreak.TabIndex")));
            this.lblDeleteBreak.Text = resources.GetString("lblDeleteBreak.Text");
            this.lblDeleteBreak.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDeleteBreak.TextAlign")));
            this.lblDeleteBreak.Visible = ((bool)(resources.GetObject("lblDeleteBreak.Visible")));
            // 
            // lblMoveBreak
            // 
            this.lblMoveBreak.AccessibleDescription = ((string)(resources.GetObject("lblMoveBreak.AccessibleDescription")));
            this.lblMoveBreak.AccessibleName = ((string)(resources.GetObject("lblMoveBreak.AccessibleName")));
            this.lblMoveBreak.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblMoveBreak.Anchor")));
            this.lblMoveBreak.AutoSize = ((bool)(resources.GetObject("lblMoveBreak.AutoSize")));
            this.lblMoveBreak.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblMoveBreak.Dock")));
            this.lblMoveBreak.Enabled = ((bool)(resources.GetObject("lblMoveBreak.Enabled")));
            this.lblMoveBreak.Font = ((System.Drawing.Font)(resources.GetObject("lblMoveBreak.Font")));
            this.lblMoveBreak.Image = ((System.Drawing.Image)(resources.GetObject("lblMoveBreak.Image")));
            this.lblMoveBreak.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblMoveBreak.ImageAlign")));
            this.lblMoveBreak.ImageIndex = ((int)(resources.GetObject("lblMoveBreak.ImageIndex")));
            this.lblMoveBreak.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblMoveBreak.ImeMode")));
            this.lblMoveBreak.Location = ((System.Drawing.Point)(resources.GetObject("lblMoveBreak.Location")));
            this.lblMoveBreak.Name = "lblMoveBreak";
            this.lblMoveBreak.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblMoveBreak.RightToLeft")));
            this.lblMoveBreak.Size = ((System.Drawing.Size)(resources.GetObject("lblMoveBreak.Size")));
            this.lblMoveBreak.TabIndex = ((int)(resources.GetObject("lblMoveBreak.TabIndex")));
            this.lblMoveBreak.Text = resources.GetString("lblMoveBreak.Text");
            this.lblMoveBreak.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblMoveBreak.TextAlign")));
            this.lblMoveBreak.Visible = ((bool)(resources.GetObject("lblMoveBreak.Visible")));
            // 
            // grpMouseInstructions
            // 
            this.grpMouseInstructions.AccessibleDescription = ((string)(resources.GetObject("grpMouseInstructions.AccessibleDescription")));
            this.grpMouseInstructions.AccessibleName = ((string)(resources.GetObject("grpMouseInstructions.AccessibleName")));
            this.grpMouseInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpMouseInstructions.Anchor")));
            this.grpMouseInstructions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpMouseInstructions.BackgroundImage")));
            this.grpMouseInstructions.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lblSelectBreak,
            this.lblCreateBreak,
            this.lblDeleteBreak,
            this.lblMoveBreak,
            this.lblInstructions});
            this.grpMouseInstructions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpMouseInstructions.Dock")));
            this.grpMouseInstructions.Enabled = ((bool)(resources.GetObject("grpMouseInstructions.Enabled")));
            this.grpMouseInstructions.Font = ((System.Drawing.Font)(resources.GetObject("grpMouseInstructions.Font")));
            this.grpMouseInstructions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpMouseInstructions.ImeMode")));
            this.grpMouseInstructions.Location = ((System.Drawing.Point)(resources.GetObject("grpMouseInstructions.Location")));
            this.grpMouseInstructions.Name = "grpMouseInstructions";
            this.grpMouseInstructions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpMouseInstructions.RightToLeft")));
            this.grpMouseInstructions.Size = ((System.Drawing.Size)(resources.GetObject("grpMouseInstructions.Size")));
            this.grpMouseInstructions.TabIndex = ((int)(resources.GetObject("grpMouseInstructions.TabIndex")));
            this.grpMouseInstructions.TabStop = false;
            this.grpMouseInstructions.Text = resources.GetString("grpMouseInstructions.Text");
            this.grpMouseInstructions.Visible = ((bool)(resources.GetObject("grpMouseInstructions.Visible")));
            // 
            // lblSelectBreak
            // 
            this.lblSelectBreak.AccessibleDescription = ((string)(resources.GetObject("lblSelectBreak.AccessibleDescription")));
            this.lblSelectBreak.AccessibleName = ((string)(resources.GetObject("lblSelectBreak.AccessibleName")));
            this.lblSelectBreak.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblSelectBreak.Anchor")));
            this.lblSelectBreak.AutoSize = ((bool)(resources.GetObject("lblSelectBreak.AutoSize")));
            this.lblSelectBreak.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblSelectBreak.Dock")));
            this.lblSelectBreak.Enabled = ((bool)(resources.GetObject("lblSelectBreak.Enabled")));
            this.lblSelectBreak.Font = ((System.Drawing.Font)(resources.GetObject("lblSelectBreak.Font")));
            this.lblSelectBreak.Image = ((System.Drawing.Image)(resources.GetObject("lblSelectBreak.Image")));
            this.lblSelectBreak.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSelectBreak.ImageAlign")));
            this.lblSelectBreak.ImageIndex = ((int)(resources.GetObject("lblSelectBreak.ImageIndex")));
            this.lblSelectBreak.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblSelectBreak.ImeMode")));
            this.lblSelectBreak.Location = ((System.Drawing.Point)(resources.GetObject("lblSelectBreak.Location")));
            this.lblSelectBreak.Name = "lblSelectBreak";
            this.lblSelectBreak.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblSelectBreak.RightToLeft")));
            this.lblSelectBreak.Size = ((System.Drawing.Size)(resources.GetObject("lblSelectBreak.Size")));
            this.lblSelectBreak.TabIndex = ((int)(resources.GetObject("lblSelectBreak.TabIndex")));
            this.lblSelectBreak.Text = resources.GetString("lblSelectBreak.Text");
            this.lblSelectBreak.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSelectBreak.TextAlign")));
            this.lblSelectBreak.Visible = ((bool)(resources.GetObject("lblSelectBreak.Visible")));
            // 
            // pnlImportFixedWidthFile
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.grpMouseInstructions);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "pnlImportFixedWidthFile";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Controls.SetChildIndex(this.chkCustomFormat, 0);
            this.Controls.SetChildIndex(this.lblPath, 0);
            this.Controls.SetChildIndex(this.txtFilePath, 0);
            this.Controls.SetChildIndex(this.btnBrowseForFile, 0);
            this.Controls.SetChildIndex(this.panelFilePreview, 0);
            this.Controls.SetChildIndex(this.lblSkipLines, 0);
            this.Controls.SetChildIndex(this.numSkipLines, 0);
            this.Controls.SetChildIndex(this.lblSkipLines2, 0);
            this.Controls.SetChildIndex(this.chkHeader, 0);
            this.Controls.SetChildIndex(this.grpMouseInstructions, 0);
            ((System.ComponentModel.ISupportInitialize)(this.numSkipLines)).EndInit();
            this.grpMouseInstructions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region required methods
        /// <summary>
        /// Logs at the scarce level with the current FilePath. The base class decides when this is
        /// called.
        /// </summary>
        public override void LogBeginImport()
        {
            LoggerWrapper.LogScarce(pnlImportBase.Logger, LOGMESSAGE.IMPORTING_FIXED_WIDTH_FILE, FilePath);
        }

        /// <summary>
        /// The FileInfo constructor throws for a null or malformed path, so a caller must pass a
        /// usable file name.
        /// </summary>
        public override bool IsGoodForFile(string fileName)
        {
            FileInfo file = new FileInfo(fileName);
            // Both sides are upper-cased, so the match ignores case: "DATA.TXT" and "data.txt"
            // both pass, while "data.csv" fails.
            return (file.Extension.ToUpper() == Constants.cszExtensionText.ToUpper());
        }

        protected override void PostSelectFile()
        {
            base.PostSelectFile();
            // Runs after the base selection so the instructions group follows the new file's
            // status.
            this.UpdateControls();
        }

        /// <summary>
        /// The group is enabled only for StatusOk. Every other preview status disables it, and this
        /// method does nothing else.
        /// </summary>
        private void UpdateControls()
        {
            grpMouseInstructions.Enabled = (panelFilePreview.FileStatus == ctlFilePreview.FileStatusEnum.StatusOk);
        }

        #region event handlers
        /// <summary>
        /// Add, remove and move are only logged at verbose level. The preview control has already
        /// changed its breaks by then.
        /// </summary>
        private void panelFilePreview_ColumnBreakAdded(int nPos)
        {
            LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.COLUMN_BREAK_ADDED, nPos);
        }

        private void panelFilePreview_ColumnBreakRemoved(int nPos)
        {
            LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.COLUMN_BREAK_REMOVED, nPos);
        }

        private void panelFilePreview_ColumnBreakAddError()
        {
            LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.COLUMN_BREAK_ADD_ERROR);
            // A failed add is logged and also shown as a warning owned by the parent form.
            baseMessageBox.Show(this.ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("errorNoPositionLeft"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Same as the add error, but with the resource message for when no break is selected.
        /// </summary>
        private void panelFilePreview_ColumnBreakRemoveError()
        {
            LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.COLUMN_BREAK_REMOVE_ERROR);
            baseMessageBox.Show(this.ParentForm, GlobalFunctions.AssemblyResourceManager.GetString("errorNoBreakSelected"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void panelFilePreview_ColumnBreakMoved(int nOldPos, int nNewPos)
        {
            LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.COLUMN_BREAK_MOVED, nOldPos, nNewPos);
        }
        #endregion

        /// <summary>
        /// The cast throws InvalidCastException if DataLoader is not a TextFileLoader. The breaks
        /// are set before the shared import so the loader holds the preview's current positions
        /// when that import runs.
        /// </summary>
        public override bool ImportData()
        {
            ((TextFileLoader)DataLoader).SeparatorPositions = panelFilePreview.RulerPositions;
            return base.ImportData ();
        }

        /// <summary>
        /// Writes the preview's width and then its break list to the stream, after the base class's
        /// own data.
        /// </summary>
        protected override void LoadState(IFormatter formatter, MemoryStream stream)
        {
            // The base state comes first, and the two values after it follow the same order that
            // SaveState reads back.
            base.LoadState (formatter, stream);

            // The width is written as a boxed int, which SaveState unboxes with a direct int cast.
            formatter.Serialize(stream, panelFilePreview.MaxTextChars);
            formatter.Serialize(stream, panelFilePreview.RulerPositions);
        }

        /// <summary>
        /// Fills the two last-settings fields from the stream, after the base class has consumed
        /// its own part.
        /// </summary>
        protected override void SaveState(IFormatter formatter, MemoryStream stream)
        {
            base.SaveState (formatter, stream);

            // Reads the width and then the break list, the same order in which LoadState wrote
            // them; swapping the two would break the casts.
            LastMaxTextChars = (int) formatter.Deserialize(stream);
            // This cast needs the serialized RulerPositions to be an ArrayList. Any other type
            // throws InvalidCastException.
            LastRulerPositions = (ArrayList) formatter.Deserialize(stream);
        }

        /// <summary>
        /// Sets the preview's breaks for a new file, either from the saved settings or by scanning
        /// the widest preview line.
        /// </summary>
        protected override void ApplyLastFileSettings()
        {
            // A differing width means the saved breaks may not fit this file, so they are rebuilt
            // from whitespace.
            if (panelFilePreview.MaxTextChars != LastMaxTextChars)
            {
                // Logs the saved width first, then the current width.
                LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.PREVIOUS_COLUMN_BREAKS_INVALID, LastMaxTextChars, panelFilePreview.MaxTextChars);
                // With no widest-line index, RulerPositions is left as it was.
                if (panelFilePreview.MaxTextCharsLine >= 0)
                {
                    // MaxTextCharsLine is used as an index into FilePreview, and the entry there
                    // is cast to string.
                    string line = (string) panelFilePreview.FilePreview[panelFilePreview.MaxTextCharsLine];
                    ArrayList	breakList = new ArrayList();
                    // Scan position in the line. It only moves forward, so the recorded breaks
                    // come out strictly increasing.
                    int	chIdx = 0;

                    // Each pass skips a run of spaces and tabs, then records the index of the
                    // first blank after the next token. For "ab  cd ef" this gives 2, then 6, then
                    // stops because no blank follows "ef". Leading blanks never create a break at
                    // 0.
                    while (chIdx < line.Length)
                    {
                        // Only spaces and tabs count as blanks here. Any other character,
                        // including other whitespace, is treated as part of a token.
                        while (chIdx < line.Length && (line[chIdx] == ' ' || line[chIdx] == '\t'))
                            chIdx++;

                        // The loop also ends when the line ends in blanks or a token runs to the
                        // end of the line.
                        if (chIdx >= line.Length || (chIdx = line.IndexOfAny(new char[] { ' ', '\t' }, chIdx)) < 0)
                            break;

                        // Boxed ints go into the list. For "\tx y", the tab is skipped to index 1
                        // and IndexOfAny finds 2. The space is then skipped to 3, no blank
                        // follows, and the result is [2].
                        breakList.Add(chIdx);
                    }
                    // This replaces the preview's breaks outright. A line such as "abc" with no
                    // interior blank yields an empty list, and LastRulerPositions is left
                    // unchanged.
                    panelFilePreview.RulerPositions = breakList;
                }
            } else {
                // A shallow copy keeps later edits in the preview from changing
                // LastRulerPositions.
                panelFilePreview.RulerPositions = (ArrayList) LastRulerPositions.Clone();
                // This is logged only after the cloned breaks have been assigned.
                LoggerWrapper.LogVerbose(pnlImportBase.Logger, LOGMESSAGE.PREVIOUS_COLUMN_BREAKS_LOADED);
            }
        }
        #endregion
    }
}
