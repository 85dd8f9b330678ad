/*
 * Builds the import panels the way a host would and drives them through choosing a file,
 * validating, importing and logging, then checks the DataTable, the preview control, the stored
 * settings and the log text. Each instance points XDG_DATA_HOME at its own temp folder before the
 * logger is created, so the settings files, PathInfo.GetPath and the log file all fall under it,
 * and Dispose puts the variable back and deletes the folder. Private controls are reached by
 * reflection through Field. Modal message boxes and dialogs are answered by Modals from a Windows
 * Forms timer while the code under test is blocked in them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using GALVETIX.Common.DataLoader;
using GALVETIX.Common.DataParser;
using GALVETIX.Common.GUI.Controls;
using GALVETIX.Common.GUI.Dialogs;
using GALVETIX.Common.Logger.Logging.Helpers;
using GALVETIX.Common.Mapper;
using Xunit;
using ERRORCODE = GALVETIX.Common.Mapper.ERRORCODE;
using PathInfo = GALVETIX.Common.Mapper.PathInfo;
using GlobalFunctions = GALVETIX.Common.DataLoader.GlobalFunctions;

namespace GALVETIX.Tests
{
   /// <summary>
   /// The import panels driven as a host drives them: GetSources with a logger and the list of files
   /// already imported, a Validator on every panel, the panel shown in a form, then SelectDataFile,
   /// ValidateData, LogBeginImport, ImportData and LogEndImport. The settings and the log go to a
   /// fresh data folder (XDG_DATA_HOME) per test; message boxes and dialogs are answered by a timer.
   /// </summary>
   public class DataLoaderTests : IDisposable
   {
      /// <summary>
      /// A GUID in the name keeps every test instance's settings and log apart, even when runs
      /// repeat or overlap.
      /// </summary>
      private readonly string home = Path.Combine( Path.GetTempPath(), "dataloader-" + Guid.NewGuid().ToString( "N" ) );
      /// <summary>
      /// Kept so Dispose can put the variable back; if it was unset this is null, and setting null
      /// removes the variable again.
      /// </summary>
      private readonly string oldHome = Environment.GetEnvironmentVariable( "XDG_DATA_HOME" );
      /// <summary>
      /// Forms opened by Show and by the customize test, disposed together in Dispose.
      /// </summary>
      private readonly List<Form> hosts = new List<Form>();
      /// <summary>
      /// Handed to GetSources as the files already imported. The duplicate test adds a path after
      /// the panels are built and still expects SelectDataFile to flag it, so the panels keep this
      /// list rather than a copy.
      /// </summary>
      private readonly ArrayList files = new ArrayList();
      private readonly FileLoggerHelper logger;

      public DataLoaderTests()
      {
         // The folder must exist and the variable must be set before the logger is created at the
         // end of the constructor, or the log would open under the previous data folder.
         Directory.CreateDirectory( home );
         Environment.SetEnvironmentVariable( "XDG_DATA_HOME", home );
         // the host's title for message boxes (the test runner has no entry assembly to name it)
         baseMessageBox.CustomTitle = "DataLoaderTests";
         // VERBOSE, so each message the tests look for in Log is written.
         logger = LoggerWrapper.CreateFileLogger( "Tests", FileLoggerHelper.LOGLEVEL.VERBOSE, false );
      }

      public void Dispose()
      {
         // The forms go first, then the logger is released before its folder is deleted and the
         // variable is restored.
         hosts.ForEach( f => f.Dispose() );
         LoggerWrapper.ReleaseFileLogger( logger );
         Environment.SetEnvironmentVariable( "XDG_DATA_HOME", oldHome );
         // Recursive, so the stored settings, the log and every file made by Write go with it.
         Directory.Delete( home, true );
      }

      /// <summary>
      /// Test files live in the data folder itself, so they are removed by the same delete in
      /// Dispose.
      /// </summary>
      private string Write( string name, string text )
      {
         string path = Path.Combine( home, name );
         File.WriteAllText( path, text );
         return path;
      }

      /// <summary>
      /// Reads the whole file on each use, so an assertion sees everything logged up to that point
      /// in this test.
      /// </summary>
      private static string Log
      {
         get { return File.ReadAllText( LoggerWrapper.LogFileName ); }
      }

      /// <summary>
      /// Expected messages come from the same resources the panels use, so comparisons do not
      /// depend on the resource language.
      /// </summary>
      private static string Text( string key )
      {
         return GlobalFunctions.AssemblyResourceManager.GetString( key );
      }

      /// <summary>
      /// Each call builds a new set of panels. Two calls in one test share only what is stored on
      /// disk, such as the separator set read back by the delimited panel.
      /// </summary>
      private pnlImportBase[] Sources()
      {
         // Panels come back in a fixed order: CSV, delimited and fixed width at 0 to 2, then the
         // three database panels at 3 to 5.
         pnlImportBase[] panels = pnlImportBase.GetSources( logger, files, STATUS.IMPORT_DATA, true );
         foreach ( pnlImportBase panel in panels )
            panel.Validator = new ErrorProvider();
         return panels;
      }

      /// <summary>
      /// The form is sized to the panel and not centred. DoEvents lets the form and the panel
      /// handle their show and layout messages before the test touches the controls.
      /// </summary>
      private T Show<T>( T panel ) where T : Control
      {
         var form = new Form { ClientSize = panel.Size, StartPosition = FormStartPosition.Manual };
         form.Controls.Add( panel );
         form.Show();
         Application.DoEvents();
         hosts.Add( form );
         return panel;
      }

      /// <summary>
      /// Walks from the runtime type up through each base type, asking each for its own field,
      /// because a lookup on the derived type does not return private fields declared in a base
      /// class. A misspelled name throws MissingFieldException naming the type and the field; a
      /// wrong T throws InvalidCastException.
      /// </summary>
      internal static T Field<T>( object o, string name )
      {
         for ( Type t = o.GetType(); t != null; t = t.BaseType )
         {
            FieldInfo f = t.GetField( name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly );
            if ( f != null )
               return (T)f.GetValue( o );
         }
         throw new MissingFieldException( o.GetType().Name, name );
      }

      private static ctlFilePreview Preview( pnlImportBase panel )
      {
         return Field<ctlFilePreview>( panel, "panelFilePreview" );
      }

      /// <summary>
      /// Valid only for the three text panels; the tests call it with indices 0 to 2 only.
      /// </summary>
      private static TextFileLoader Loader( pnlImportBase panel )
      {
         return (TextFileLoader)panel.DataLoader;
      }

      /// <summary>
      /// Runs act and answers each modal window it opens; gives the number answered. A failure in
      /// answer cancels that window and is thrown when act is done.
      /// </summary>
      internal static int Modals( Action act, Action<Form> answer )
      {
         // count is returned so tests can require an exact number of windows, including zero.
         int count = 0;
         // Holds only the first failure from answer.
         Exception error = null;
         // windows open before act are not act's
         List<Form> seen = Application.OpenForms.Cast<Form>().ToList();
         // A Windows Forms timer ticks on the UI thread; the message loop of ShowDialog or a
         // message box keeps pumping, so ticks still arrive while act is blocked in a modal
         // window.
         using ( var timer = new Timer { Interval = 50 } )
         {
            timer.Tick += ( s, e ) =>
            {
               // Takes at most one new visible modal window per tick; a second window waits for a
               // later tick.
               Form form = Application.OpenForms.Cast<Form>().FirstOrDefault( f => f.Modal && f.Visible && !seen.Contains( f ) );
               if ( form == null )
                  return;
               // Marked before answering, so a window that stays open after answer (a refused OK
               // leaves DialogResult None) is not answered again.
               seen.Add( form );
               count++;
               // Stopped while answer runs because answer may pump messages or call Modals itself;
               // a tick of this timer then could take the inner window that the nested call is
               // waiting for.
               timer.Stop();
               try
               {
                  answer( form );
               }
               catch ( Exception x )
               {
                  error = error ?? x;
                  // Setting DialogResult on a modal form closes it, so act can return and the
                  // error can surface.
                  form.DialogResult = DialogResult.Cancel;
               }
               // Restarted so windows opened later in act are still answered.
               timer.Start();
            };
            timer.Start();
            // Runs on this thread; every window it opens is answered from the timer ticks above.
            act();
         }
         if ( error != null )
            ExceptionDispatchInfo.Capture( error ).Throw();
         return count;
      }

      internal static void Ok( Form box )
      {
         box.DialogResult = DialogResult.OK;
      }

      /// <summary>ValidateData refuses, with a message box.</summary>
      private static void Refused( pnlImportBase panel )
      {
         // Starts true so the False check below holds only if ValidateData actually returned
         // false.
         bool valid = true;
         Assert.Equal( 1, Modals( () => valid = panel.ValidateData(), Ok ) );
         Assert.False( valid );
      }

      [Fact]
      public void ApplicationDataLoader_SavesAndLoadsThroughStreamReady_ZippedOrNot()
      {
         // Runs once zipped and once plain; the handler writes or reads a string that names the
         // mode.
         foreach ( bool zip in new[] { true, false } )
         {
            var store = new ApplicationDataLoader( zip );
            object read = null;
            store.StreamReady += ( loading, formatter, stream, log ) =>
            {
               if ( loading )
                  read = formatter.Deserialize( stream );
               else
                  formatter.Serialize( stream, "settings " + zip );
            };
            Assert.True( store.SaveTo( "store", logger ) );
            byte[] raw = File.ReadAllBytes( PathInfo.GetPath() + "store" );
            // A zipped store starts with the two-byte gzip signature and a plain one does not.
            Assert.Equal( zip, raw[ 0 ] == 0x1f && raw[ 1 ] == 0x8b );
            Assert.True( store.LoadFrom( "store", logger ) );
            Assert.Equal( "settings " + zip, read );

            var memory = new MemoryStream();
            Assert.True( store.SaveToStream( memory, logger ) );
            // A null logger is accepted by SaveToStream.
            Assert.True( store.SaveToStream( new MemoryStream(), null ) );
            read = null;
            // A new stream over a copy of the bytes starts at position zero, so the load reads
            // from the beginning.
            Assert.True( store.LoadFromStream( new MemoryStream( memory.ToArray() ), logger ) );
            Assert.Equal( "settings " + zip, read );
         }
      }

      [Fact]
      public void ApplicationDataLoader_ReportsAMissingAndADamagedFile()
      {
         var store = new ApplicationDataLoader();
         bool notFound = false;
         ERRORCODE error = ERRORCODE.NOERROR;
         // FileNotFound passes true when a load found no file.
         store.FileNotFound += ( loading, log ) => notFound = loading;
         store.StreamError += ( loading, name, code, e, log ) => error = code;
         store.StreamReady += ( loading, formatter, stream, log ) => formatter.Deserialize( stream );

         Assert.False( store.LoadFrom( "missing", logger ) );
         Assert.True( notFound );

         // Plain text written straight under PathInfo.GetPath, where LoadFrom looks by name, is
         // expected to fail deserializing.
         File.WriteAllText( PathInfo.GetPath() + "damaged", "no gzip stream" );
         Assert.False( store.LoadFrom( "damaged", logger ) );
         Assert.Equal( ERRORCODE.LOAD_DESERIALIZE, error );
      }

      [Fact]
      public void CreateFileLogger_WritesTheLogFileUnderThePathWithTheMessageTexts()
      {
         // The message text with the file name filled in must appear in the log, and the log file
         // must sit under PathInfo.GetPath.
         LoggerWrapper.LogScarce( logger, LOGMESSAGE.FILE_NOT_FOUND, "x.dat" );
         Assert.StartsWith( PathInfo.GetPath(), LoggerWrapper.LogFileName );
         Assert.Contains( String.Format( LogMessages.MessageText( LOGMESSAGE.FILE_NOT_FOUND ).Text, "x.dat" ), Log );
      }

      [Fact]
      public void GetSources_GivesTheSixPanels_TheDatabaseOnesDisabledInTheLimitedEdition()
      {
         pnlImportBase[] panels = Sources();
         Assert.Equal( new[] { typeof( pnlImportCSVFile ), typeof( pnlImportDelimitedFile ), typeof( pnlImportFixedWidthFile ),
            typeof( pnlImportMSAccess ), typeof( pnlImportSQLServer ), typeof( pnlImportODBC ) }, panels.Select( p => p.GetType() ) );
         // Each of the six panels has its own non-empty source name.
         Assert.Equal( 6, panels.Select( p => p.SourceName ).Where( s => !String.IsNullOrEmpty( s ) ).Distinct().Count() );
         Assert.All( panels, p => Assert.Equal( 16, p.DataImage.Width ) );
         // The three text panels are enabled for loading and the three database panels are not.
         Assert.Equal( new[] { true, true, true, false, false, false }, panels.Select( p => p.LoadEnabled ) );
      }

      [Fact]
      public void CsvPanel_PreviewsTheFileAndImportsATypedTable()
      {
         var csv = Show( (pnlImportCSVFile)Sources()[ 0 ] );
         csv.SelectDataFile( Write( "data.csv", "Name,Value\na,1.5\nb,2\n" ) );
         // The preview holds the raw lines, commas untouched.
         Assert.Equal( new ArrayList { "Name,Value", "a,1.5", "b,2" }, Preview( csv ).FilePreview );
         Field<CheckBox>( csv, "chkHeader" ).Checked = true;

         Assert.True( csv.ValidateData() );
         csv.LogBeginImport();
         Assert.True( csv.ImportData() );
         csv.LogEndImport( true );

         DataTable data = csv.DataLoader.Data;
         Assert.Equal( "Value", data.Columns[ 1 ].ColumnName );
         // "1.5" and "2" make the second column a number, stored as the column type property.
         Assert.Equal( GlobalConstants.ciColumnTypeNumber, data.Columns[ 1 ].ExtendedProperties[ GlobalConstants.cszColumnType ] );
         Assert.Equal( 1.5f, Convert.ToSingle( data.Rows[ 0 ][ 1 ] ) );
         // LogText builds the same text that LogEndImport(true) writes for the file.
         Assert.Contains( LoggerWrapper.LogText( LOGMESSAGE.DATA_SUCCESSFULLY_IMPORTED, csv.FileName ), Log );
      }

      [Fact]
      public void CsvPanel_MergesConsecutiveCommasWhenChecked()
      {
         var csv = Show( (pnlImportCSVFile)Sources()[ 0 ] );
         csv.SelectDataFile( Write( "gaps.csv", "a,,b\n" ) );
         Field<CheckBox>( csv, "chkConsecutive" ).Checked = true;
         Assert.True( csv.ImportData() );
         // With merging on, the two commas of "a,,b" make a single break: two cells, no empty one.
         Assert.Equal( new object[] { "a", "b" }, csv.DataLoader.Data.Rows[ 0 ].ItemArray );
      }

      [Fact]
      public void CsvPanel_RefusesADuplicate_AnEmptyOrDeclinedBinaryFile_AndTooManySkippedLines()
      {
         var csv = Show( (pnlImportCSVFile)Sources()[ 0 ] );
         string good = Write( "good.csv", "1,2\n3,4\n" );
         files.Add( good );
         // Selecting a path already in files shows one message box and leaves the duplicate text
         // in the preview.
         Assert.Equal( 1, Modals( () => csv.SelectDataFile( good ), Ok ) );
         Assert.Equal( Text( "panelDuplicateFile" ), Preview( csv ).PreviewErrorText );
         Refused( csv );
         // Cleared so the later selections in this test are not duplicates.
         files.Clear();

         Assert.Equal( 1, Modals( () => csv.SelectDataFile( Write( "empty.csv", "" ) ), Ok ) );
         Refused( csv );

         // Answering No to the box about the control character declines the binary file.
         Assert.Equal( 1, Modals( () => csv.SelectDataFile( Write( "binary.csv", "a\u0001b,c\n" ) ), box => box.DialogResult = DialogResult.No ) );
         Assert.Equal( Text( "panelBinaryFile" ), Preview( csv ).PreviewErrorText );
         Refused( csv );

         // Not wrapped in Modals: reselecting the good file must open no window, or this call
         // would wait on it indefinitely.
         csv.SelectDataFile( good );
         Assert.True( csv.ValidateData() );
         // Skipping both lines of a two-line file leaves nothing to import, so validation refuses.
         Field<baseNumericUpDown>( csv, "numSkipLines" ).Value = 2;
         Refused( csv );
      }

      [Fact]
      public void CsvPanel_HandsTheCustomizedSeparatorsToTheLoader()
      {
         var csv = Show( (pnlImportCSVFile)Sources()[ 0 ] );
         // The quotes keep the comma inside one cell.
         csv.SelectDataFile( Write( "de.csv", "\"1.234,5\"\n" ) );
         // Checking the box opens dlgCustomize modally; the answer sets the separators and
         // confirms.
         Assert.Equal( 1, Modals( () => Field<CheckBox>( csv, "chkCustomFormat" ).Checked = true, f =>
         {
            var dialog = (dlgCustomize)f;
            dialog.NumberDecimalSeparator = ",";
            dialog.NumberGroupSeparator = ".";
            Field<Button>( dialog, "btnOk" ).PerformClick();
         } ) );

         Assert.True( csv.ImportData() );
         Assert.Equal( ",", Loader( csv ).NumberDecimalSeparator );
         Assert.Equal( ".", Loader( csv ).NumberGroupSeparator );
         // With "," as decimal and "." as group, "1.234,5" reads as 1234.5.
         Assert.Equal( 1234.5f, Convert.ToSingle( csv.DataLoader.Data.Rows[ 0 ][ 0 ] ) );
      }

      [Fact]
      public void DelimitedPanel_DescribesItsDefaultSeparators_AndImportsWithMergeConsecutive()
      {
         var panel = Show( (pnlImportDelimitedFile)Sources()[ 1 ] );
         Assert.Equal( " \t,", Loader( panel ).SeparatorSymbols );
         Assert.Equal( "Spaces, tabs and commas", Field<TextBox>( panel, "txtDelimitedFileType" ).Text );

         // The two spaces merge into one break and the comma makes another, giving three cells.
         panel.SelectDataFile( Write( "d.txt", "a  b,c\n" ) );
         Field<CheckBox>( panel, "chkConsecutive" ).Checked = true;
         Assert.True( panel.ValidateData() );
         Assert.True( panel.ImportData() );
         Assert.Equal( new object[] { "a", "b", "c" }, panel.DataLoader.Data.Rows[ 0 ].ItemArray );
      }

      [Fact]
      public void DelimitedPanel_TakesTheStoredSeparatorSet()
      {
         // Stored under the name "delimited" before any panel exists; the panel below is not shown
         // and already uses the set.
         var store = new ApplicationDataLoader();
         store.StreamReady += ( loading, formatter, stream, log ) => formatter.Serialize( stream, ";x" );
         store.SaveTo( "delimited", logger );

         var panel = (pnlImportDelimitedFile)Sources()[ 1 ];
         Assert.Equal( ";x", Loader( panel ).SeparatorSymbols );
         Assert.Equal( "Semicolons and the symbols 'x'", Field<TextBox>( panel, "txtDelimitedFileType" ).Text );
      }

      [Fact]
      public void FixedWidthPanel_BreaksAtTheWidestLinesBlanks_ThenTakesTheSavedBreaksOfTheSameWidth()
      {
         // The blank runs of "ab  cd ef" start at 2 and 6, the breaks expected below.
         string path = Write( "fixed.txt", "ab  cd ef\nabc d e\n" );
         var panel = Show( (pnlImportFixedWidthFile)Sources()[ 2 ] );
         panel.SelectDataFile( path );
         Assert.Equal( new ArrayList { 2, 6 }, Preview( panel ).RulerPositions );
         Assert.Equal( Preview( panel ).Controls[ "pnlFilePreview" ].Width, Preview( panel ).Controls[ "pnlRuler" ].Width );
         // Replaced by a single break at 4, which GetPanelState then saves.
         Preview( panel ).RulerPositions = new ArrayList { 4 };
         byte[] state = panel.GetPanelState();

         var again = Show( (pnlImportFixedWidthFile)Sources()[ 2 ] );
         // State applied before the file is selected; selecting the file of the same width keeps
         // the saved break instead of finding new ones.
         again.UpdatePanelState( state );
         again.SelectDataFile( path );
         Assert.Equal( new ArrayList { 4 }, Preview( again ).RulerPositions );
         Assert.True( again.ImportData() );
         // Split at 4, "ab  cd ef" gives "ab  " with its blanks kept and "cd ef".
         Assert.Equal( new object[] { "ab  ", "cd ef" }, again.DataLoader.Data.Rows[ 0 ].ItemArray );
      }

      [Fact]
      public void TextPanelState_RoundTripsThroughGetAndUpdatePanelState()
      {
         var csv = Show( (pnlImportCSVFile)Sources()[ 0 ] );
         csv.SelectDataFile( Write( "s.csv", "h\n1\n2\n" ) );
         Field<baseNumericUpDown>( csv, "numSkipLines" ).Value = 1;
         Field<CheckBox>( csv, "chkHeader" ).Checked = true;
         Field<CheckBox>( csv, "chkConsecutive" ).Checked = true;
         byte[] state = csv.GetPanelState();

         // Restored without being shown.
         var restored = (pnlImportCSVFile)Sources()[ 0 ];
         restored.UpdatePanelState( state );
         Assert.Equal( 1m, Field<baseNumericUpDown>( restored, "numSkipLines" ).Value );
         Assert.True( Field<CheckBox>( restored, "chkHeader" ).Checked );
         Assert.False( Field<CheckBox>( restored, "chkCustomFormat" ).Checked );
         Assert.True( Field<CheckBox>( restored, "chkConsecutive" ).Checked );
      }

      [Fact]
      public void CustomizeDialog_ShowsThePreset_RebuildsTheSample_RefusesBadOrEqualSeparators_AndReturnsBoth()
      {
         var owner = new Form();
         owner.Show();
         hosts.Add( owner );
         // With "." and "," preset the sample reads "123,456,789.00".
         var dialog = new dlgCustomize { NumberDecimalSeparator = ".", NumberGroupSeparator = ",", Logger = logger };
         DialogResult result = DialogResult.None;
         Assert.Equal( 1, Modals( () => result = dialog.ShowDialog( owner ), f =>
         {
            var sample = Field<TextBox>( f, "txtSampleNumber" );
            var separator = Field<ComboBox>( f, "cmbSeparator" );
            var group = Field<ComboBox>( f, "cmbGroup" );
            Button ok = Field<Button>( f, "btnOk" );
            Assert.Equal( "123,456,789.00", sample.Text );

            // DoEvents lets the dialog handle the change before the sample is read.
            group.SelectedIndex = group.Items.IndexOf( " " );
            Application.DoEvents();
            Assert.Equal( "123 456 789.00", sample.Text );

            // typed into the decimal combo, then the focus leaves it
            foreach ( string typed in new[] { "", "1x" } )
            {
               // For each refused text one box appears when focus moves away, and focus is put
               // back on the decimal combo.
               separator.Focus();
               separator.Text = typed;
               Ui.Raise( separator, "OnTextChanged", EventArgs.Empty );
               Assert.Equal( 1, Modals( () => group.Focus(), Ok ) );
               Assert.True( separator.Focused );
            }
            separator.Text = "x";
            Ui.Raise( separator, "OnTextChanged", EventArgs.Empty );
            // "x" is accepted: no box, and the sample uses it as the decimal separator.
            Assert.Equal( 0, Modals( () => group.Focus(), Ok ) );
            Assert.Equal( "123 456 789x00", sample.Text );

            // A group separator equal to the decimal one makes OK show a box and keep the dialog
            // open.
            group.Text = "x";
            Assert.Equal( 1, Modals( () => ok.PerformClick(), Ok ) );
            Assert.Equal( DialogResult.None, f.DialogResult );
            // A different group symbol lets OK close the dialog with OK.
            group.Text = "'";
            ok.PerformClick();
         } ) );
         Assert.Equal( DialogResult.OK, result );
         Assert.Equal( "x", dialog.NumberDecimalSeparator );
         Assert.Equal( "'", dialog.NumberGroupSeparator );
         // The refused equal separators were logged with the symbol.
         Assert.Contains( LoggerWrapper.LogText( LOGMESSAGE.SAME_SEPARATOR_SYMBOLS, "x" ), Log );
      }

      [Fact]
      public void SeparatorSymbolsDialog_FromTheChangeButton_SetsTheLoaderTheDescriptionAndTheStoredSet_CancelChangesNothing()
      {
         var panel = Show( (pnlImportDelimitedFile)Sources()[ 1 ] );
         Button change = Field<Button>( panel, "btnDelimitedFileChange" );
         Assert.Equal( 1, Modals( () => change.PerformClick(), f =>
         {
            var symbol = Field<ComboBox>( f, "cmbSymbol" );
            var list = Field<ListBox>( f, "lstSymbols" );
            Button add = Field<Button>( f, "btnAdd" );
            // The dialog opens listing the default set in its order.
            Assert.Equal( new[] { "spaces", "tabs", "commas" }, list.Items.Cast<string>() );
            symbol.SelectedIndex = symbol.Items.IndexOf( "semicolons" );
            add.PerformClick();
            symbol.Text = "|";
            add.PerformClick();
            symbol.Text = ",";
            // Adding "," again shows one box, because commas are already in the list.
            Assert.Equal( 1, Modals( () => add.PerformClick(), Ok ) );
            // Removing index 0 drops spaces, leaving tabs, commas, semicolons and '|'.
            list.SelectedIndex = 0;
            Field<Button>( f, "btnRemove" ).PerformClick();
            Assert.Equal( new[] { "tabs", "commas", "semicolons", "'|'" }, list.Items.Cast<string>() );
            Field<Button>( f, "btnOk" ).PerformClick();
         } ) );
         Assert.Equal( "\t,;|", Loader( panel ).SeparatorSymbols );
         Assert.Equal( "Tabs, commas and semicolons and the symbols '|'", Field<TextBox>( panel, "txtDelimitedFileType" ).Text );
         Assert.Contains( LoggerWrapper.LogText( LOGMESSAGE.ADDED_SYMBOL_TWICE, "commas" ), Log );
         // A newly built panel reads the same set, so confirming the dialog also stored it.
         Assert.Equal( "\t,;|", Loader( Sources()[ 1 ] ).SeparatorSymbols );

         // Cancel discards the removal: loader and description stay as before.
         Assert.Equal( 1, Modals( () => change.PerformClick(), f =>
         {
            Field<ListBox>( f, "lstSymbols" ).SelectedIndex = 0;
            Field<Button>( f, "btnRemove" ).PerformClick();
            Field<Button>( f, "btnCancel" ).PerformClick();
         } ) );
         Assert.Equal( "\t,;|", Loader( panel ).SeparatorSymbols );
         Assert.Equal( "Tabs, commas and semicolons and the symbols '|'", Field<TextBox>( panel, "txtDelimitedFileType" ).Text );
      }

      [Theory]
      [InlineData( 3, LOGMESSAGE.ERROR_MDB_NO_LICENSE_TO_USE )]
      [InlineData( 4, LOGMESSAGE.ERROR_SQL_SERVER_NO_LICENSE_TO_USE )]
      [InlineData( 5, LOGMESSAGE.ERROR_ODBC_NO_LICENSE_TO_USE )]
      public void DatabasePanel_OpensWithItsLayout_AndReportsThatItIsNotLicensed( int source, LOGMESSAGE message )
      {
         pnlImportBase panel = Sources()[ source ];
         // Showing the panel opens exactly one box, answered with OK.
         Assert.Equal( 1, Modals( () =>
         {
            Show( panel );
            // Keeps act running across several message passes, so the box that comes after the
            // panel is shown opens while Modals is still watching.
            for ( int i = 0; i < 10; i++ )
               Application.DoEvents();
         }, Ok ) );
         Assert.False( panel.LoadEnabled );
         Assert.Equal( Text( "panelNotLicensedToUse" ), Preview( panel ).PreviewErrorText );
         Assert.Contains( LoggerWrapper.LogText( message ), Log );

         // every control on the panel, none over another (group boxes frame theirs)
         Control[] controls = panel.Controls.Cast<Control>().ToArray();
         Assert.All( controls, c => Assert.True( panel.ClientRectangle.Contains( c.Bounds ), c.Name ) );
         // Group boxes are left out of the overlap check since they enclose other controls; every
         // remaining pair must not intersect.
         Control[] boxes = controls.Where( c => !( c is GroupBox ) ).ToArray();
         Assert.All( boxes, c => Assert.DoesNotContain( boxes, d => d != c && d.Bounds.IntersectsWith( c.Bounds ) ) );
      }
   }
}
