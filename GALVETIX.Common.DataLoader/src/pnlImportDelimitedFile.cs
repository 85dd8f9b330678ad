/*
 * Configures import of delimited text files by keeping the separator characters and the
 * merge-consecutive flag on the inherited DataLoader, cast to TextFileLoader. The constructor sets
 * default separators, then has an ApplicationDataLoader restore saved ones under the fixed key
 * "delimited" through the StreamReady callback. The same callback writes them back when the
 * separator dialog is accepted. TranslateLabel turns the separator string into a readable phrase
 * from SymbolTable, listing table symbols before all others. The merge flag is copied from the
 * check box to the loader whenever the box changes and whenever ApplyAdditionalSettings runs.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.Serialization;

using GALVETIX.Common.DataParser;
using GALVETIX.Common.Mapper;
using GALVETIX.Common.Utils;
using GALVETIX.Common.Logger.Logging.Helpers;
using GALVETIX.Common.GUI.Controls;

namespace GALVETIX.Common.DataLoader
{
	/// <summary>
	/// pnlImportDelimitedFile - a control to enable the user to select a file to import.
	/// </summary>
	public class pnlImportDelimitedFile : pnlImportTextFile
	{
		protected GALVETIX.Common.GUI.Controls.baseButton btnDelimitedFileChange;
		protected System.Windows.Forms.TextBox txtDelimitedFileType;
		protected System.Windows.Forms.Label lblDelimitedFileType;
		protected System.Windows.Forms.CheckBox chkConsecutive;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Persists only the separator string, under the fixed key "delimited", so the choice
		/// carries over between sessions before any file is known.
		/// </summary>
		private ApplicationDataLoader _loader = null;

		/// <summary>
		/// Constructor, set all control contents
		/// </summary>
		public pnlImportDelimitedFile()
		{
			InitializeComponent();

			// Setting the separator symbols is important and should be done ASAP.
			((TextFileLoader)DataLoader).SeparatorSymbols = " \t,";	// default some characters

			// At this time, the file name is not valid yet. So the only thing we can do 
			// is to load the delimited tag settings.
			_loader = new ApplicationDataLoader();
			// The handler is attached before LoadFrom so that a stored value can replace the
			// default set just above; when nothing is delivered, the default stays.
			_loader.StreamReady += new ApplicationDataLoader.StreamReadyHandler(Layout_StreamReady);
			_loader.LoadFrom(Constants.cszDelimitedFile, Logger);

			// Built after loading so the read-only box describes the separators actually in
			// effect.
			txtDelimitedFileType.Text = TranslateLabel();
		}
		/// <summary>
		/// callback for loading/saving a specific layout (delimited)
		/// </summary>
		/// <param name="stream"></param>
		private void Layout_StreamReady(bool bLoading, IFormatter formatter, Stream stream, FileLoggerHelper logger)
		{
			// One callback serves both directions, so what Serialize writes here must match what
			// Deserialize reads back: a single string.
			if(bLoading)
			{
				((TextFileLoader)DataLoader).SeparatorSymbols = (string)formatter.Deserialize(stream);
			}
			else
			{
				formatter.Serialize(stream, ((TextFileLoader)DataLoader).SeparatorSymbols);
			}
		}
		/// <summary>
		/// accessor to the openfiledialog 'filter' property of child classes
		/// </summary>
		protected override string Filter
		{
			// OpenFileDialog expects its filter entries joined by "|", so the text and CSV filter
			// resources become one filter list.
			get { return GlobalFunctions.AssemblyResourceManager.GetString("filterTxtFiles") + "|" + GlobalFunctions.AssemblyResourceManager.GetString("filterCsvFiles"); }
		}

		/// <summary>
		/// accessor to a vizualization of file type, child classes should override
		/// </summary>
		public override string SourceName
		{
			get { return GlobalFunctions.AssemblyResourceManager.GetString("sourceDelimitedFile"); }
		}

		/// <summary>
		/// accessor to the source icon
		/// </summary>
		public override System.Drawing.Image DataImage
		{
			// A new Bitmap is built from the embedded icon on every read, so each caller receives
			// its own image.
			get { return new Bitmap(GetType().Assembly.GetManifestResourceStream(Constants.cszTextIcon)); }
		}

		/// <summary>
		/// accessor - merge consecutive separator symbols
		/// </summary>
		private bool MergeConsecutive
		{
			set { ((TextFileLoader)DataLoader).MergeConsecutive = value; }
			get { return chkConsecutive.Checked; }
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(pnlImportDelimitedFile));
			this.btnDelimitedFileChange = new GALVETIX.Common.GUI.Controls.baseButton();
			this.txtDelimitedFileType = new System.Windows.Forms.TextBox();
			this.lblDelimitedFileType = new System.Windows.Forms.Label();
			this.chkConsecutive = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.numSkipLines)).BeginInit();
			this.SuspendLayout();
			// 
			// panelFilePreview
			// 
			this.panelFilePreview.Name = "panelFilePreview";
			// 
			// lblSkipLines
			// 
			this.lblSkipLines.Name = "lblSkipLines";
			// 
			// numSkipLines
			// 
			this.numSkipLines.Name = "numSkipLines";
			// 
			// lblSkipLines2
			// 
			this.lblSkipLines2.Name = "lblSkipLines2";
			// 
			// chkHeader
			// 
			this.chkHeader.Name = "chkHeader";
			// 
			// chkCustomFormat
			// 
			this.chkCustomFormat.Name = "chkCustomFormat";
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
			// btnDelimitedFileChange
			// 
			this.btnDelimitedFileChange.AccessibleDescription = ((string)(resources.GetObject("btnDelimitedFileChange.AccessibleDescription")));
			this.btnDelimitedFileChange.AccessibleName = ((string)(resources.GetObject("btnDelimitedFileChange.AccessibleName")));
			this.btnDelimitedFileChange.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnDelimitedFileChange.Anchor")));
			this.btnDelimitedFileChange.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDelimitedFileChange.BackgroundImage")));
			this.btnDelimitedFileChange.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnDelimitedFileChange.Dock")));
			this.btnDelimitedFileChange.Enabled = ((bool)(resources.GetObject("btnDelimitedFileChange.Enabled")));
			this.btnDelimitedFileChange.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnDelimitedFileChange.FlatStyle")));
			this.btnDelimitedFileChange.Font = ((System.Drawing.Font)(resources.GetObject("btnDelimitedFileChange.Font")));
			this.btnDelimitedFileChange.Image = ((System.Drawing.Image)(resources.GetObject("btnDelimitedFileChange.Image")));
			this.btnDelimitedFileChange.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnDelimitedFileChange.ImageAlign")));
			this.btnDelimitedFileChange.ImageIndex = ((int)(resources.GetObject("btnDelimitedFileChange.ImageIndex")));
			this.btnDelimitedFileChange.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnDelimitedFileChange.ImeMode")));
			this.btnDelimitedFileChange.Location = ((System.Drawing.Point)(resources.GetObject("btnDelimitedFileChange.Location")));
			this.btnDelimitedFileChange.Name = "btnDelimitedFileChange";
			this.btnDelimitedFileChange.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnDelimitedFileChange.RightToLeft")));
			this.btnDelimitedFileChange.Size = ((System.Drawing.Size)(resources.GetObject("btnDelimitedFileChange.Size")));
			this.btnDelimitedFileChange.TabIndex = ((int)(resources.GetObject("btnDelimitedFileChange.TabIndex")));
			this.btnDelimitedFileChange.Text = resources.GetString("btnDelimitedFileChange.Text");
			this.btnDelimitedFileChange.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnDelimitedFileChange.TextAlign")));
			this.btnDelimitedFileChange.Visible = ((bool)(resources.GetObject("btnDelimitedFileChange.Visible")));
			this.btnDelimitedFileChange.Click += new System.EventHandler(this.btnDelimitedFileChange_Click);
			// 
			// txtDelimitedFileType
			// 
			this.txtDelimitedFileType.AccessibleDescription = ((string)(resources.GetObject("txtDelimitedFileType.AccessibleDescription")));
			this.txtDelimitedFileType.AccessibleName = ((string)(resources.GetObject("txtDelimitedFileType.AccessibleName")));
			this.txtDelimitedFileType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtDelimitedFileType.Anchor")));
			this.txtDelimitedFileType.AutoSize = ((bool)(resources.GetObject("txtDelimitedFileType.AutoSize")));
			this.txtDelimitedFileType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtDelimitedFileType.BackgroundImage")));
			this.txtDelimitedFileType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtDelimitedFileType.Dock")));
			this.txtDelimitedFileType.Enabled = ((bool)(resources.GetObject("txtDelimitedFileType.Enabled")));
			this.txtDelimitedFileType.Font = ((System.Drawing.Font)(resources.GetObject("txtDelimitedFileType.Font")));
			this.txtDelimitedFileType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtDelimitedFileType.ImeMode")));
			this.txtDelimitedFileType.Location = ((System.Drawing.Point)(resources.GetObject("txtDelimitedFileType.Location")));
			this.txtDelimitedFileType.MaxLength = ((int)(resources.GetObject("txtDelimitedFileType.MaxLength")));
			this.txtDelimitedFileType.Multiline = ((bool)(resources.GetObject("txtDelimitedFileType.Multiline")));
			this.txtDelimitedFileType.Name = "txtDelimitedFileType";
			this.txtDelimitedFileType.PasswordChar = ((char)(resources.GetObject("txtDelimitedFileType.PasswordChar")));
			this.txtDelimitedFileType.ReadOnly = true;
			this.txtDelimitedFileType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtDelimitedFileType.RightToLeft")));
			this.txtDelimitedFileType.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtDelimitedFileType.ScrollBars")));
			this.txtDelimitedFileType.Size = ((System.Drawing.Size)(resources.GetObject("txtDelimitedFileType.Size")));
			this.txtDelimitedFileType.TabIndex = ((int)(resources.GetObject("txtDelimitedFileType.TabIndex")));
			this.txtDelimitedFileType.TabStop = false;
			this.txtDelimitedFileType.Text = resources.GetString("txtDelimitedFileType.Text");
			this.txtDelimitedFileType.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtDelimitedFileType.TextAlign")));
			this.txtDelimitedFileType.Visible = ((bool)(resources.GetObject("txtDelimitedFileType.Visible")));
			this.txtDelimitedFileType.WordWrap = ((bool)(resources.GetObject("txtDelimitedFileType.WordWrap")));
			// 
			// lblDelimitedFileType
			// 
			this.lblDelimitedFileType.AccessibleDescription = ((string)(resources.GetObject("lblDelimitedFileType.AccessibleDescription")));
			this.lblDelimitedFileType.AccessibleName = ((string)(resources.GetObject("lblDelimitedFileType.AccessibleName")));
			this.lblDelimitedFileType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDelimitedFileType.Anchor")));
			this.lblDelimitedFileType.AutoSize = ((bool)(resources.GetObject("lblDelimitedFileType.AutoSize")));
			this.lblDelimitedFileType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDelimitedFileType.Dock")));
			this.lblDelimitedFileType.Enabled = ((bool)(resources.GetObject("lblDelimitedFileType.Enabled")));
			this.lblDelimitedFileType.Font = ((System.Drawing.Font)(resources.GetObject("lblDelimitedFileType.Font")));
			this.lblDelimitedFileType.Image = ((System.Drawing.Image)(resources.GetObject("lblDelimitedFileType.Image")));
			this.lblDelimitedFileType.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDelimitedFileType.ImageAlign")));
			this.lblDelimitedFileType.ImageIndex = ((int)(resources.GetObject("lblDelimitedFileType.ImageIndex")));
			this.lblDelimitedFileType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDelimitedFileType.ImeMode")));
			this.lblDelimitedFileType.Location = ((System.Drawing.Point)(resources.GetObject("lblDelimitedFileType.Location")));
			this.lblDelimitedFileType.Name = "lblDelimitedFileType";
			this.lblDelimitedFileType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDelimitedFileType.RightToLeft")));
			this.lblDelimitedFileType.Size = ((System.Drawing.Size)(resources.GetObject("lblDelimitedFileType.Size")));
			this.lblDelimitedFileType.TabIndex = ((int)(resources.GetObject("lblDelimitedFileType.TabIndex")));
			this.lblDelimitedFileType.Text = resources.GetString("lblDelimitedFileType.Text");
			this.lblDelimitedFileType.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDelimitedFileType.TextAlign")));
			this.lblDelimitedFileType.Visible = ((bool)(resources.GetObject("lblDelimitedFileType.Visible")));
			// 
			// chkConsecutive
			// 
			this.chkConsecutive.AccessibleDescription = ((string)(resources.GetObject("chkConsecutive.AccessibleDescription")));
			this.chkConsecutive.AccessibleName = ((string)(resources.GetObject("chkConsecutive.AccessibleName")));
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
			// pnlImportDelimitedFile
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.chkConsecutive);
			this.Controls.Add(this.lblDelimitedFileType);
			this.Controls.Add(this.txtDelimitedFileType);
			this.Controls.Add(this.btnDelimitedFileChange);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "pnlImportDelimitedFile";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.chkCustomFormat, 0);
			this.Controls.SetChildIndex(this.lblSkipLines, 0);
			this.Controls.SetChildIndex(this.numSkipLines, 0);
			this.Controls.SetChildIndex(this.lblSkipLines2, 0);
			this.Controls.SetChildIndex(this.chkHeader, 0);
			this.Controls.SetChildIndex(this.lblPath, 0);
			this.Controls.SetChildIndex(this.txtFilePath, 0);
			this.Controls.SetChildIndex(this.btnBrowseForFile, 0);
			this.Controls.SetChildIndex(this.btnDelimitedFileChange, 0);
			this.Controls.SetChildIndex(this.txtDelimitedFileType, 0);
			this.Controls.SetChildIndex(this.lblDelimitedFileType, 0);
			this.Controls.SetChildIndex(this.panelFilePreview, 0);
			this.Controls.SetChildIndex(this.chkConsecutive, 0);
			((System.ComponentModel.ISupportInitialize)(this.numSkipLines)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// delimiters was changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDelimitedFileChange_Click(object sender, System.EventArgs e)
		{
			// The dialog starts from the loader's current separators, so cancelling leaves the
			// loader, the label and the saved setting untouched.
			LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.LIST_OF_DELIMITERS);
			dlgSeparatorSymbols dlg = new dlgSeparatorSymbols();
			dlg.SeparatorSymbols = ((TextFileLoader)DataLoader).SeparatorSymbols;
			dlg.Logger = Logger;
			if(dlg.ShowDialog(ParentForm) == DialogResult.OK)
			{
				((TextFileLoader)DataLoader).SeparatorSymbols = dlg.SeparatorSymbols;
				// The description is rebuilt before the log and save calls so all three reflect
				// the new separators.
				txtDelimitedFileType.Text = TranslateLabel();

				LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ACCEPTED_LIST_OF_DELIMITERS, ((TextFileLoader)DataLoader).SeparatorSymbols);

				// It is not yet known at this time what the filename will be if the user opens a file.
				// So this settings has to be saved with a fixed pre-known file name.
				_loader.SaveTo(Constants.cszDelimitedFile, Logger);
			}
			else
			{
				LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.CANCELLED_LIST_OF_DELIMITERS);
			}
		}

		/// <summary>
		/// The user is clicking on the check box control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkConsecutive_CheckedChanged(object sender, System.EventArgs e)
		{
			// Returns early while ResettingControls.Value is set, so a programmatic change of the
			// check box neither updates the loader nor writes a log entry.
			if (ResettingControls.Value) return;

			// Set the Data Loader.
			SetMergeConsecutive();

			LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.SET_CONSECUTIVE_FLAG, 
				LoggerWrapper.LogText(MergeConsecutive ? LOGMESSAGE.ON : LOGMESSAGE.OFF));
		}

		/// <summary>
		/// implementation of abstract method
		/// </summary>
		protected override void ApplyAdditionalSettings()
		{
			// Pushes the check box state into the loader again, so the loader matches the UI even
			// when no CheckedChanged event has fired.
			SetMergeConsecutive();
		}

		/// <summary>
		/// Make a copy of the user label (in the UI) with well known symbols translated
		/// </summary>
		/// <returns></returns>
		private string TranslateLabel()
		{
			// Example with the default " \t,": all three are in SymbolTable, so the result is the
			// capitalised space text, then the separator resource and the tab text, then the
			// last-separator resource and the comma text; finalOther stays empty.
			string wellKnown = "";
			string other = "";
			string finalWell = "";
			string finalOther = "";

			// Collect the well known and unknown symbols
			string symbols = ((TextFileLoader)DataLoader).SeparatorSymbols;
			int iChar;
			for (iChar = 0; iChar < symbols.Length; iChar++)
			{
				// Splits the string into table symbols and others, keeping their original order
				// inside each group.
				if (WellKnownSymbol(symbols[iChar]))
				{
					wellKnown += symbols[iChar];
				}
				else
				{
					other += symbols[iChar];
				}
			}

			// Make a final well known string
			if (wellKnown.Length > 0)
			{
				for (iChar = 0; iChar < wellKnown.Length; iChar++)
				{
					finalWell += AddSeparator(wellKnown, iChar);

					string translatedText = TranslateSymbol(wellKnown[iChar]);
					// For index 0, AddSeparator adds nothing, so finalWell is still empty and only
					// the first phrase gets its first letter upper-cased.
					if (finalWell.Length == 0)
						finalWell = translatedText.Substring(0,1).ToUpper() + translatedText.Substring(1, translatedText.Length - 1);
					else
						finalWell += translatedText;
				}
			}
			// Make a final other string
			if (other.Length > 0)
			{
				string otherExplanation = GlobalFunctions.AssemblyResourceManager.GetString("delimiterExplanationOther");
				// When table symbols were already described, the "and other" resource joins the
				// two parts and the other phrase keeps its case; otherwise the other phrase starts
				// the text and is capitalised.
				if (finalWell.Length > 0)
					finalOther = GlobalFunctions.AssemblyResourceManager.GetString("delimiterExplanationAndOther");
				if (finalOther.Length == 0)
					finalOther = otherExplanation.Substring(0,1).ToUpper() + otherExplanation.Substring(1, otherExplanation.Length - 1);
				else
					finalOther += otherExplanation;

				// Characters here are not in SymbolTable, so TranslateSymbol formats each one
				// through the "delimiterOther" resource.
				for (iChar = 0; iChar < other.Length; iChar++)
				{
					finalOther += AddSeparator(other, iChar);
					finalOther += TranslateSymbol(other[iChar]);
				}
			}

			return finalWell + finalOther;
		}


		/// <summary>
		/// Returns one of the AssemblyResourceManager resource strings "delimiterExplanationXXX" 
		/// according to what preceeds and follows the character in the whole string.
		/// E.g. returns "', '" between non edge characters.
		/// </summary>
		/// <param name="WholeString">string for which to find a string that acompanies a character's translation</param>
		/// <param name="iChar">current character</param>
		/// <returns></returns>
		private string AddSeparator(string WholeString, int iChar)
		{
			// Example for "ab": index 0 gets "" and index 1, being last, gets the last-separator
			// resource; a third character would move the last separator to index 2 and give index
			// 1 the plain separator.
			if (iChar == 0)
			{
				return "";
			}
			else if(iChar == WholeString.Length - 1)
			{
				return GlobalFunctions.AssemblyResourceManager.GetString("delimiterExplanationLastSeparator");
			}
			else
			{
				return GlobalFunctions.AssemblyResourceManager.GetString("delimiterExplanationSeparator");
			}
		}

		/// <summary>
		/// Finds the 'user readable' text for a 'well known symbol'
		/// </summary>
		/// <param name="c">a separator symbol</param>
		/// <returns></returns>
		public static string TranslateSymbol(char c)
		{
			// Linear search of SymbolTable; the first match wins, and a character absent from the
			// table is shown by inserting it into the "delimiterOther" format.
			foreach (SymbolsStruct symb in SymbolTable) if(symb.Character == c) return GlobalFunctions.AssemblyResourceManager.GetString(symb.ResourceText);
			return string.Format(GlobalFunctions.AssemblyResourceManager.GetString("delimiterOther"), c);
		}

		/// <summary>
		/// looks for the character symbol given the user readable text given
		/// </summary>
		/// <param name="text">a string in the symbol table</param>
		/// <returns></returns>
		public static char FindText(string text)
		{
			// Reverse of TranslateSymbol for table entries, comparing against the resource text in
			// the current culture; text matching no entry yields its own first character.
			foreach (SymbolsStruct symb in SymbolTable) if (GlobalFunctions.AssemblyResourceManager.GetString(symb.ResourceText) == text) return symb.Character;
			// else 
			return text[0];
		}

		/// <summary>
		/// accessor - useful for looping through the table
		/// </summary>
		public struct SymbolsStruct
		{
			private char _symbol;
			private string _resourceText;
			public SymbolsStruct(char c, string text) { _symbol = c; _resourceText = text; }
			public char Character { get { return _symbol; } }
			public string ResourceText { get { return _resourceText; } }
		}
		/// <summary>
		/// the table - using resources obviates internationalization remapping issues
		/// </summary>
		public static SymbolsStruct[] SymbolTable = new SymbolsStruct[] 
			{	new SymbolsStruct(' ',  "delimiterSpaces"),
				new SymbolsStruct('\t', "delimiterTabs"),
				new SymbolsStruct(',',  "delimiterCommas"),
				new SymbolsStruct(':',  "delimiterColons"),
				new SymbolsStruct(';',  "delimiterSemicolons")
			};

		/// <summary>
		/// checks whether a character is one of the symbols in the table
		/// </summary>
		/// <param name="c"></param>
		/// <returns></returns>
		public static bool WellKnownSymbol(char c)
		{
			// Same table scan as TranslateSymbol, used by TranslateLabel to decide which group a
			// character joins.
			foreach (SymbolsStruct symb in SymbolTable) if (symb.Character == c) return true;
			// else
			return false;
		}

		/// <summary>
		/// implementation of base class
		/// </summary>
		public override void LogBeginImport()
		{
			// Logs the file path together with the raw separator string, not the translated
			// description.
			LoggerWrapper.LogScarce(Logger, LOGMESSAGE.IMPORTING_FILE, 
				FilePath, ((TextFileLoader)DataLoader).SeparatorSymbols);
		}

		/// <summary>
		/// implements virtual method
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public override bool IsGoodForFile(string fileName)
		{
			FileInfo info = new FileInfo(fileName);

			// Both sides are upper-cased, so "data.CSV" and "notes.txt" are accepted while
			// "data.tsv" is not.
			string ext = info.Extension.ToUpper();
			return ext == Constants.cszExtensionCSV.ToUpper() || ext == Constants.cszExtensionText.ToUpper();
		}

		private void SetMergeConsecutive()
		{
			// Copies the UI state into the loader through the MergeConsecutive setter.
			MergeConsecutive = chkConsecutive.Checked;
		}

		/// <summary>
		/// overrides base class
		/// </summary>
		/// <param name="formatter"></param>
		/// <param name="stream"></param>
		protected override void LoadState(IFormatter formatter, MemoryStream stream)
		{
			base.LoadState(formatter, stream);
			formatter.Serialize(stream, MergeConsecutive);
		}
		/// <summary>
		/// overrides base class
		/// </summary>
		/// <param name="formatter"></param>
		/// <param name="stream"></param>
		protected override void SaveState(IFormatter formatter, MemoryStream stream)
		{
			base.SaveState(formatter, stream);
			using(new BooleanHolder(ResettingControls))
			{
				chkConsecutive.Checked = (bool)formatter.Deserialize(stream);
			}
		}
	}
}
