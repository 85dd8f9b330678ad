/*
 * A Windows Forms host for the import panels: the constructor gets a file logger through
 * LoggerWrapper, asks the licence service for the edition and adds one source button per panel
 * from pnlImportBase.GetSources. All panels sit hidden in one host panel, and ShowPanel makes one
 * current, either from a source button or at load from a command-line file. Import validates and
 * runs the current panel and logs its start and end. On success it records the file and shows the
 * loaded data in the grid.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GALVETIX.Common.DataLoader;
using GALVETIX.Common.Defs;
using GALVETIX.Common.Logger.Logging.Helpers;
using GALVETIX.Common.Mapper;

namespace Example
{
   /// <summary>
   /// The host's part of the import panels: one button per source, the chosen panel, an Import button
   /// and a grid with the imported data. The edition comes from the licence web service.
   /// </summary>
   public class ExampleForm : Form
   {
      private readonly FileLoggerHelper _logger;
      /// <summary>
      /// This list goes to the panels through GetSources, and btnImport_Click adds each
      /// successfully imported file to it.
      /// </summary>
      private readonly ArrayList _files = new ArrayList();
      private readonly pnlImportBase[] _panels;
      private readonly string _fileName;
      /// <summary>
      /// The panel shown now. It stays null until a source is chosen, which is why Import starts
      /// disabled.
      /// </summary>
      private pnlImportBase _panel = null;

      private readonly FlowLayoutPanel pnlSources = new FlowLayoutPanel();
      private readonly Panel pnlHost = new Panel();
      private readonly Button btnImport = new Button();
      private readonly DataGridView grdData = new DataGridView();
      private readonly ListBox lstFiles = new ListBox();

      public ExampleForm( string fileName )
      {
         _fileName = fileName;
         _logger = LoggerWrapper.CreateFileLogger( "Example", FileLoggerHelper.LOGLEVEL.VERBOSE, true );
         bool bLimitedEdition = IsLimitedEdition();
         Text = "Example - " + ( bLimitedEdition ? "limited edition" : "full edition" );
         ClientSize = new Size( 1000, 700 );

         // One ErrorProvider is given to every panel, so all their validation marks share it.
         ErrorProvider validator = new ErrorProvider();
         _panels = pnlImportBase.GetSources( _logger, _files, STATUS.IMPORT_DATA, bLimitedEdition );
         pnlSources.FlowDirection = FlowDirection.TopDown;
         foreach ( pnlImportBase panel in _panels )
         {
            panel.Validator = validator;
            // all panels stay in the host; choosing one shows it, which starts its own checks
            panel.Visible = false;
            pnlHost.Controls.Add( panel );
            Button button = new Button();
            button.Size = new Size( 160, 40 );
            button.Image = panel.DataImage;
            button.Text = panel.SourceName;
            button.TextImageRelation = TextImageRelation.ImageBeforeText;
            // The Tag carries the panel, and btnSource_Click reads it back to show that panel.
            button.Tag = panel;
            button.Click += new EventHandler( btnSource_Click );
            pnlSources.Controls.Add( button );
         }
         btnImport.Size = new Size( 160, 40 );
         btnImport.Text = "Import";
         btnImport.Enabled = false;
         btnImport.Click += new EventHandler( btnImport_Click );
         pnlSources.Controls.Add( btnImport );

         lstFiles.Dock = DockStyle.Right;
         lstFiles.Width = 300;
         grdData.Dock = DockStyle.Fill;
         grdData.ReadOnly = true;
         Panel pnlData = new Panel();
         pnlData.Dock = DockStyle.Bottom;
         pnlData.Height = 250;
         pnlData.Controls.Add( grdData );
         pnlData.Controls.Add( lstFiles );
         pnlHost.Dock = DockStyle.Fill;
         pnlHost.AutoScroll = true;
         pnlSources.Dock = DockStyle.Left;
         pnlSources.Width = 170;
         // pnlHost is docked Fill and added first, so it is laid out last and takes only the space
         // that the left and bottom panels leave.
         Controls.Add( pnlHost );
         Controls.Add( pnlData );
         Controls.Add( pnlSources );
      }

      /// <summary>
      /// Anything but a licence the service verifies, a failed call included, is the limited edition.
      /// </summary>
      private static bool IsLimitedEdition()
      {
         try
         {
            LicService service = new LicService();
            service.Url = ConfigurationManager.AppSettings["LicServiceUrl"];
            LicenseType type;
            int count;
            DateTime expires;
            // The out values are not used; only a Success result gives the full edition.
            return service.VerifyLicense( String.Empty, Environment.UserName, out type, out count, out expires ) != VerificationResult.Success;
         }
         catch ( Exception )
         {
            return true;
         }
      }

      protected override void OnLoad( EventArgs e )
      {
         base.OnLoad( e );
         if ( _fileName == null )
            return;
         // the first panel that takes the file from the command line gets it
         foreach ( pnlImportBase panel in _panels )
         {
            pnlImportFile filePanel = panel as pnlImportFile;
            if ( filePanel != null && filePanel.IsGoodForFile( _fileName ) )
            {
               ShowPanel( filePanel );
               filePanel.SelectDataFile( _fileName );
               break;
            }
         }
      }

      protected override void OnClosed( EventArgs e )
      {
         if ( _logger != null )
            LoggerWrapper.ReleaseFileLogger( _logger );
         base.OnClosed( e );
      }

      private void ShowPanel( pnlImportBase panel )
      {
         // Hiding the previous panel keeps one panel visible in the host at a time.
         if ( _panel != null )
            _panel.Visible = false;
         _panel = panel;
         _panel.Visible = true;
         // Import follows the panel's LoadEnabled as it was when the panel was shown.
         btnImport.Enabled = panel.LoadEnabled;
      }

      private void btnSource_Click( object sender, EventArgs e )
      {
         ShowPanel( (pnlImportBase)( (Button)sender ).Tag );
      }

      private void btnImport_Click( object sender, EventArgs e )
      {
         // A panel that fails validation imports nothing and logs nothing.
         if ( !_panel.ValidateData() )
            return;
         _panel.LogBeginImport();
         bool bSuccess = _panel.ImportData();
         // The end is logged with the outcome, whether or not the import succeeded.
         _panel.LogEndImport( bSuccess );
         if ( !bSuccess )
            return;
         // Only a successful import records the file, in both the shared list and the visible
         // list, and binds the loaded data to the grid.
         _files.Add( _panel.FileName );
         lstFiles.Items.Add( _panel.FileName );
         grdData.DataSource = _panel.DataLoader.Data;
      }

      [STAThread]
      public static void Main( string[] args )
      {
         Application.EnableVisualStyles();
         // A first argument is made absolute against the current directory. With no argument, the
         // form starts without a file.
         Application.Run( new ExampleForm( args.Length > 0 ? Path.GetFullPath( args[0] ) : null ) );
      }
   }
}
