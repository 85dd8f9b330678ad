using System;
using System.Collections;
using System.Resources;
using System.Windows.Forms;
using GALVETIX.Common.Logger.Logging.Helpers;
using GALVETIX.Common.Mapper;
using GALVETIX.Common.DataParser;
using System.Drawing;
using GALVETIX.Common.Utils;
using GALVETIX.Common.GUI.Controls;

namespace GALVETIX.Common.DataLoader
{
	/// <summary>
	/// Summary description for pnlImportBase.
	/// </summary>
	public class pnlImportBase : baseUserControl
	{
		private static STATUS _status;
		protected Common.DataParser.DataFileLoader _dataLoader = null;

		private System.ComponentModel.Container components = null;

		static private ArrayList _files = null;
		static private FileLoggerHelper _logger= null;

		private string _fileName = String.Empty;
		private System.Windows.Forms.ErrorProvider _errProvider= null;

		private bool _bAllowed = true;
		private BooleanValue _noErrorMsg = new BooleanValue(false);
		static private ArrayList _panels = new ArrayList(); 
		static public pnlImportBase [] Panels {get { return (pnlImportBase[])_panels.ToArray(typeof(pnlImportBase)); }}

		#region Properties

		public DataFileLoader DataLoader {get{return _dataLoader;}}

		public pnlImportBase()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		protected BooleanValue NoErrorMsg {get {return _noErrorMsg;}}

		// create a clone of the initial preview panel so that this
		// import module could keep a reference to the file it imports after
		// the user already switched to a different panel (ie reselects the import method)
		public virtual ctlFilePreview PreviewCtrlClone
		{
			get {return null;}
		}

		static protected ArrayList Files {get {return _files;}}
		static protected FileLoggerHelper Logger {get {return _logger;}}
		static protected STATUS AppStatus {get {return _status;}}

		// used as the data filler for the ms access db
		public virtual string SourceName	{get {return String.Empty;}}

		public virtual string FileName
		{
			get {return _fileName;}
			set {_fileName = value;}
		}

		public virtual string DataName
		{
			get {return String.Empty;}
		}
		
		public ErrorProvider Validator
		{
			get {return _errProvider;}
			set {_errProvider = value;}
		}

		public virtual Image DataImage
		{
			get {return null;}
		}

		public virtual bool LoadEnabled
		{
			get {return Allowed;}
		}

		protected bool Allowed
		{
			get {return _bAllowed;}
			set {_bAllowed = value;}
		}


		protected byte[] PanelState
		{
			get 
			{
				System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

				// create a place to hold the panel state
				System.IO.MemoryStream stream = new System.IO.MemoryStream();

				// actually serialize all the components which read from the stream
				LoadState(formatter, stream);

				// Create an array of bytes of the right size
				byte[] b = new byte[stream.Length];

				// Go to the beginning of the stream
				stream.Seek(0, System.IO.SeekOrigin.Begin);

				// Read bytes from the MemoryStream
				stream.Read(b, 0, b.Length);
				return b;
			}
			set 
			{
				System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

				// create a place to hold the panel state
				System.IO.MemoryStream stream = new System.IO.MemoryStream();

				byte[] b = value;
				if (b.Length == 0) 
					return;

				// write data into the stream
				stream.Write(b, 0, b.Length);
				// Go to the beginning of the stream
				stream.Seek(0, System.IO.SeekOrigin.Begin);

				// actually serialize all the components which read from the stream
				try 
				{
					SaveState(formatter, stream);
				}
				catch (Exception e) 
				{
					LoggerWrapper.LogScarce(Logger, LOGMESSAGE.ERROR_LOADING_PANEL_STATE, this.GetType().ToString(), e.Message, e.StackTrace);
				}
			}
		}


		public byte[] GetPanelState()
		{
			return PanelState;
		}

		public void UpdatePanelState(byte[] val)
		{
			PanelState = val;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(pnlImportBase));
			// 
			// pnlImportBase
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "pnlImportBase";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));

		}
		#endregion

		/// <summary>
		/// descendants must override this method to implement their
		/// custom data validation
		/// </summary>
		/// <returns></returns>
		public virtual bool ValidateData()
		{return true;}

		#region pnlImportBase factory functions

		static public pnlImportBase [] GetSources(FileLoggerHelper logger, ArrayList files, STATUS status, bool bLimitedEdition)
		{
			_files = files;
			_status = status;
			_logger = logger;

			// this will enumerate all available 
			// data source panels one at a time

			// first button, in our array is always csv
			_panels = new ArrayList();
			pnlImportBase panel = new pnlImportCSVFile();
			_panels.Add(panel);

			// second button is always delimited data
			panel = new pnlImportDelimitedFile();
			_panels.Add(panel);

			// third button is always data with a 
			// fixed width file format
			panel = new pnlImportFixedWidthFile();
			_panels.Add(panel);

			// forth button will always be MS Access
			panel = new pnlImportMSAccess();
			panel.Allowed = !bLimitedEdition;
			_panels.Add(panel);

			panel = new pnlImportSQLServer();
			panel.Allowed = !bLimitedEdition;
			_panels.Add(panel);

			panel = new pnlImportODBC();
			panel.Allowed = !bLimitedEdition;
			_panels.Add(panel);

			return Panels;
		}
		#endregion

		public virtual void LogBeginImport(){}
		public virtual void LogEndImport(bool bSuccess){}
		public virtual bool ImportData()
		{
			return false;
		}

		protected string SetError(ctlFilePreview panel, string resError, string resPanel, 
			bool bMessageBox)
		{
			string error = resError!= null ? GlobalFunctions.AssemblyResourceManager.GetString(resError): 
				String.Empty;

			if (resPanel!= null)
				panel.PreviewErrorText = GlobalFunctions.AssemblyResourceManager.GetString(resPanel);
			
			// tell the user they have to select something
			if (bMessageBox && resError!= null)
				GALVETIX.Common.GUI.Dialogs.baseMessageBox.Show( this.ParentForm, error, 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);

			return error;
		}


		protected virtual void LoadState(System.Runtime.Serialization.IFormatter formatter, System.IO.MemoryStream stream)
		{
		}


		protected virtual void SaveState(System.Runtime.Serialization.IFormatter formatter, System.IO.MemoryStream stream)
		{
		}

		public virtual void SelectLoadedData(string source)
		{
			// this will be overriden from descendant objects
			// like the msaccess object to provide source selction information to the caller
			// please note that no action is defined for the base object
		}

	}
}
