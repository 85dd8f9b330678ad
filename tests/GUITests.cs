/*
 * Tests the common WinForms controls and dialogs: the file preview control in its text, table,
 * callback-table and error states, the error and message boxes, and small derived controls. The
 * internal Ui class supplies the shared steps: Host shows a control on a form at the screen
 * origin, Raise calls protected handlers by reflection, Key sends a key-down through
 * PreProcessMessage, Snap and Ink read drawn pixels, and WhenShown arms a timer that acts on a
 * modal form opened by the next call. The title test runs a generated program in a separate
 * application domain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using GALVETIX.Common.DataParser;
using GUIUtil = GALVETIX.Common.Utils.GUIUtil;
using Constants = GALVETIX.Common.GUI.Constants;
using GALVETIX.Common.GUI.Controls;
using GALVETIX.Common.GUI.Dialogs;
using Xunit;

// the small program of MessageBoxShow_TitlesWithTheCustomTitleOrTheProductName calls ShowTitles
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo( "TitledHost" )]

namespace GALVETIX.Tests
{
   /// <summary>
   /// WinForms helpers: a shown host form, a control drawn to a bitmap, raised mouse events,
   /// key presses through PreProcessMessage, and a modal form handled by a timer.
   /// </summary>
   internal static class Ui
   {
      /// <summary>
      /// Shows c on a 420 by 220 form at the screen origin and pumps messages once, so handles
      /// exist and layout and painting have run before pixels are read or points converted to
      /// screen coordinates.
      /// </summary>
      public static Form Host( Control c )
      {
         var f = new Form { ClientSize = new Size( 420, 220 ), StartPosition = FormStartPosition.Manual, Location = new Point( 0, 0 ) };
         f.Controls.Add( c );
         f.Show();
         Application.DoEvents();
         return f;
      }

      public static Control Child( Control c, string name )
      {
         // Looks up a direct child by its Name; the indexer gives null when there is none.
         return c.Controls[name];
      }

      public static Bitmap Snap( Control c )
      {
         // DrawToBitmap runs the control's painting into the bitmap rather than reading the
         // screen.
         var b = new Bitmap( c.Width, c.Height );
         c.DrawToBitmap( b, new Rectangle( Point.Empty, c.Size ) );
         return b;
      }

      public static void Raise( Control c, string method, EventArgs e )
      {
         // Finds a non-public instance method by name whose parameter matches e's runtime type and
         // invokes it, so the control's own On… override runs as if real input had arrived.
         c.GetType().GetMethod( method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null ).Invoke( c, new object[] { e } );
      }

      /// <summary>Presses, clicks and releases the left button with the pointer at x, y of c.</summary>
      public static void Click( Control c, int x, int y )
      {
         var e = new MouseEventArgs( MouseButtons.Left, 1, x, y, 0 );
         // The cursor is placed over the same point, so code that reads Cursor.Position sees it
         // too.
         Cursor.Position = c.PointToScreen( new Point( x, y ) );
         Raise( c, "OnMouseDown", e );
         Raise( c, "OnClick", EventArgs.Empty );
         Raise( c, "OnMouseUp", e );
      }

      public static bool Key( Control c, Keys key )
      {
         // A key-down message with the key code as wParam; the result is true when the control or
         // its form consumed the key.
         Message m = Message.Create( c.Handle, 0x100, (IntPtr)key, IntPtr.Zero );
         return c.PreProcessMessage( ref m );
      }

      /// <summary>Runs act on the last visible form of type T once it is shown (by a modal call that follows).</summary>
      public static void WhenShown<T>( Action<T> act ) where T : Form
      {
         // A WinForms timer ticks on the UI thread, so it fires inside the message loop of the
         // modal call made after this returns.
         var timer = new Timer { Interval = 50 };
         timer.Tick += ( s, e ) =>
         {
            T form = Application.OpenForms.OfType<T>().LastOrDefault( f => f.Visible );
            if ( form == null )
               return;
            // The timer is disposed before act runs, so act runs only once even if it opens or
            // closes forms.
            timer.Dispose();
            act( form );
         };
         timer.Start();
      }

      /// <summary>The button of c or of its children with that text.</summary>
      public static Button Button( Control c, string text )
      {
         // Checks c's own buttons first, then each child's subtree in order; returns null when no
         // button matches.
         return c.Controls.OfType<Button>().FirstOrDefault( b => b.Text == text )
            ?? c.Controls.Cast<Control>().Select( child => Button( child, text ) ).FirstOrDefault( b => b != null );
      }

      public static bool Is( Color a, Color b )
      {
         return a.ToArgb() == b.ToArgb();
      }

      /// <summary>x of the pixels in row y, from x0 to x1, that are darker than half grey.</summary>
      public static int[] Ink( Bitmap b, int y0, int y1, int x0, int x1 )
      {
         var xs = new List<int>();
         // For each column from x0 up to x1 (exclusive) it scans rows y0 to y1 (exclusive) and
         // records x once at its first dark pixel, so the result lists columns holding ink; for
         // example, text covering columns 12 to 15 in the band gives 12, 13, 14, 15.
         for ( int x = x0; x < x1; x++ )
            for ( int y = y0; y < y1; y++ )
               if ( b.GetPixel( x, y ).GetBrightness() < 0.5f )
               {
                  xs.Add( x );
                  break;
               }
         return xs.ToArray();
      }
   }

   public class GUITests
   {
      static SerializableCharacterRange Range( int first, int length )
      {
         return new SerializableCharacterRange { First = first, Length = length };
      }

      static ctlFilePreview FilePreview( params string[] lines )
      {
         var p = new ctlFilePreview();
         p.FilePreview = new ArrayList( lines );
         return p;
      }

      /// <summary>Tops of the rows, from the grid lines of the line-number column.</summary>
      static int[] RowLines( Bitmap b )
      {
         // Matches pixels at x 2 painted ControlDark; the first such y equals the row height h
         // when rows start at 0.
         return Enumerable.Range( 0, b.Height ).Where( y => Ui.Is( b.GetPixel( 2, y ), SystemColors.ControlDark ) ).ToArray();
      }

      [Fact]
      public void FilePreview_ShowsNumberedLinesWithSkippedHeaderAndSelectedFieldShading()
      {
         // Each line is name;value, which the parse map splits into fields at characters 0 to 4
         // and 6 to 10.
         ctlFilePreview p = FilePreview( "name0;value", "name1;value", "name2;value", "name3;value" );
         using ( Form f = Ui.Host( p ) )
         {
            p.ParseMap = new ArrayList( Enumerable.Range( 0, 4 ).Select( i => new ArrayList { Range( 0, 5 ), Range( 6, 5 ) } ).ToArray() );
            p.SkipLines = 1;
            p.UseHeader = true;
            p.FileStatus = ctlFilePreview.FileStatusEnum.StatusOk;
            p.SelectedField = 1;
            Bitmap b = Ui.Snap( Ui.Child( p, "pnlFilePreview" ) );

            int h = RowLines( b )[0];
            Func<int, int, Color[]> row = ( line, x0 ) => Enumerable.Range( x0, b.Width - x0 - 1 ).Select( x => b.GetPixel( x, ( line - 1 ) * h + h / 2 ) ).ToArray();
            // One pixel past the first ControlDark border met from x 3 on the first row, the right
            // edge of the line-number column.
            int textX = Enumerable.Range( 3, b.Width ).First( x => Ui.Is( b.GetPixel( x, h / 2 ), SystemColors.ControlDark ) ) + 1;

            // line 1 is skipped: grey text, no field highlight; line 2 is the header
            Assert.True( row( 1, textX ).Min( c => c.GetBrightness() ) >= SystemColors.GrayText.GetBrightness() - 0.01f );
            Assert.DoesNotContain( row( 1, textX ), c => Ui.Is( c, SystemColors.Highlight ) );
            Assert.True( Ui.Is( row( 2, textX ).Last(), SystemColors.Control ) );
            Assert.True( Ui.Is( row( 3, textX ).Last(), SystemColors.Window ) );
            Assert.Contains( row( 3, textX ), c => c.GetBrightness() < 0.2f );
            // the selected field (the second) is highlighted on the lines after the skipped one
            int first = Array.FindIndex( row( 3, textX ), c => Ui.Is( c, SystemColors.Highlight ) );
            Assert.InRange( first, 20, 100 );
            Assert.Contains( row( 2, textX ), c => Ui.Is( c, SystemColors.Highlight ) );
            // and the line numbers are written in their column
            Assert.NotEmpty( Ui.Ink( b, 2 * h + 1, 3 * h, 1, textX - 1 ) );
         }
      }

      [Fact]
      public void FilePreview_RulerKeysAddMoveFocusAndRemoveBreaks()
      {
         ctlFilePreview p = FilePreview( "abcd", "ab" );
         var events = new List<string>();
         p.ColumnBreakAdded += n => events.Add( "added " + n );
         p.ColumnBreakMoved += ( a, b ) => events.Add( "moved " + a + " " + b );
         p.ColumnBreakRemoved += n => events.Add( "removed " + n );
         p.ColumnBreakAddError += () => events.Add( "add error" );
         p.ColumnBreakRemoveError += () => events.Add( "remove error" );
         using ( Form f = Ui.Host( p ) )
         {
            p.ShowRuler = true;
            p.FileStatus = ctlFilePreview.FileStatusEnum.StatusOk;
            Assert.Equal( 4, p.MaxTextChars );
            Assert.Equal( 0, p.MaxTextCharsLine );
            Assert.True( Ui.Child( p, "pnlRuler" ).Visible );

            foreach ( Keys key in new[] { Keys.Insert, Keys.Space, Keys.Back, Keys.Insert, Keys.Insert, Keys.Insert, Keys.Enter, Keys.Delete, Keys.Escape, Keys.Delete } )
               Assert.True( Ui.Key( p, key ) );

            // The breaks end at 2 and 3 after an add at 1, moves 1 to 2 and back, adds at 2 and 3,
            // a failed add, a removal of 1 and a failed removal.
            Assert.Equal( new[] { "added 1", "moved 1 2", "moved 2 1", "added 2", "added 3", "add error", "removed 1", "remove error" }, events );
            Assert.Equal( new object[] { 2, 3 }, p.RulerPositions.ToArray() );
         }

         // the ruler turned on after the status: a resize and a paint still measure the lines
         ctlFilePreview q = FilePreview( "abcd" );
         using ( Form f = Ui.Host( q ) )
         {
            q.FileStatus = ctlFilePreview.FileStatusEnum.StatusOk;
            q.ShowRuler = true;
            // Shrinking the width by 10 forces a resize; ink in rows 2 to 9 over x 1 to 59 shows
            // the text is drawn.
            q.Width -= 10;
            Assert.NotEmpty( Ui.Ink( Ui.Snap( Ui.Child( q, "pnlFilePreview" ) ), 2, 10, 1, 60 ) );
         }
      }

      [Fact]
      public void FilePreview_RulerClicksToggleAndDragsMoveBreaks()
      {
         ctlFilePreview p = FilePreview( "0123456789", "01234" );
         var events = new List<string>();
         p.ColumnBreakAdded += n => events.Add( "added " + n );
         p.ColumnBreakMoved += ( a, b ) => events.Add( "moved " + a + " " + b );
         p.ColumnBreakRemoved += n => events.Add( "removed " + n );
         using ( Form f = Ui.Host( p ) )
         {
            p.ShowRuler = true;
            p.RulerPositions = new ArrayList { 2, 4 };
            p.FileStatus = ctlFilePreview.FileStatusEnum.StatusOk;
            Control pnl = Ui.Child( p, "pnlFilePreview" );

            // the breaks are drawn as lines down the text; they give the character grid
            Bitmap b = Ui.Snap( pnl );
            // A column counts as a break line when all 20 pixels from y 2 to 21 have brightness
            // under 0.1; exactly the two breaks must qualify.
            int[] lines = Enumerable.Range( 1, b.Width - 2 ).Where( x => Enumerable.Range( 2, 20 ).All( y => b.GetPixel( x, y ).GetBrightness() < 0.1f ) ).ToArray();
            Assert.Equal( 2, lines.Length );
            // The breaks are 2 characters apart, so w is the character width and x0, two widths
            // left of the first break, is character 0's left edge; lines at 30 and 44 give w 7 and
            // x0 16.
            int w = ( lines[1] - lines[0] ) / 2, x0 = lines[0] - 2 * w;

            // A click on the text panel at boundary 6 adds a break there; a click on the ruler
            // just right of boundary 4 removes the break at 4.
            Ui.Click( pnl, x0 + 6 * w, 5 );
            Ui.Click( Ui.Child( p, "pnlRuler" ), x0 + 4 * w + 1, 5 );
            var e = new MouseEventArgs( MouseButtons.Left, 1, 0, 0, 0 );
            // The events carry 0, 0, so the cursor sets the position: dragging the break at 2 to
            // one pixel short of boundary 5 must move it to 5, and the OnClick raised during the
            // drag must add nothing.
            Cursor.Position = pnl.PointToScreen( new Point( x0 + 2 * w, 5 ) );
            Ui.Raise( pnl, "OnMouseDown", e );
            Cursor.Position = pnl.PointToScreen( new Point( x0 + 5 * w - 1, 5 ) );
            Ui.Raise( pnl, "OnMouseMove", e );
            Ui.Raise( pnl, "OnClick", EventArgs.Empty );
            Ui.Raise( pnl, "OnMouseUp", e );

            Assert.Equal( new[] { "added 6", "removed 4", "moved 2 5" }, events );
            Assert.Equal( new object[] { 5, 6 }, p.RulerPositions.ToArray() );
         }
      }

      [Fact]
      public void FilePreview_CloneAndSerializationKeepTheFileSettings()
      {
         ctlFilePreview p = FilePreview( "a;b", "c;d", "e;f" );
         using ( Form f = Ui.Host( p ) )
         {
            p.ParseMap = new ArrayList { new ArrayList { Range( 0, 1 ), Range( 2, 1 ) } };
            p.SkipLines = 1;
            p.UseHeader = true;
            p.RulerPositions = new ArrayList { 2 };
            p.PreviewLabel = "Preview";
            p.FileStatus = ctlFilePreview.FileStatusEnum.StatusOk;

            // BinaryFormatter serializes the whole control, so its file settings must survive both
            // that round trip and Clone.
            var formatter = new BinaryFormatter();
            var stream = new MemoryStream();
            formatter.Serialize( stream, p );
            stream.Position = 0;
            // Each copy is its own control and is disposed after its checks; the original goes
            // with the host form.
            foreach ( ctlFilePreview c in new[] { (ctlFilePreview)p.Clone(), (ctlFilePreview)formatter.Deserialize( stream ) } )
               using ( c )
               {
                  Assert.Equal( ctlFilePreview.FileStatusEnum.StatusOk, c.FileStatus );
                  Assert.Equal( "Preview", c.PreviewLabel );
                  Assert.Equal( new object[] { "a;b", "c;d", "e;f" }, c.FilePreview.ToArray() );
                  Assert.Equal( 1, c.SkipLines );
                  Assert.True( c.UseHeader );
                  Assert.Equal( new object[] { 2 }, c.RulerPositions.ToArray() );
                  // The parse map must come back as nested ArrayLists of
                  // SerializableCharacterRange, the second field starting at 2.
                  Assert.Equal( 2, ( (SerializableCharacterRange)( (ArrayList)c.ParseMap[0] )[1] ).First );
               }
         }
      }

      /// <summary>The x of the column borders drawn in the header row.</summary>
      static int[] HeaderBorders( Bitmap b, int y )
      {
         return Enumerable.Range( 1, b.Width - 2 ).Where( x => Ui.Is( b.GetPixel( x, y ), SystemColors.ControlDark ) ).ToArray();
      }

      [Fact]
      public void FilePreview_TableFromDataRightAlignsNumbersAndHidesMarkedColumns()
      {
         var table = new DataTable();
         table.Columns.Add( "Name", typeof( string ) );
         table.Columns.Add( "Count", typeof( int ) );
         // The Secret column carries an extended property named Hidden, which
         // HiddenColumnsProperty later names.
         table.Columns.Add( "Secret", typeof( string ) ).ExtendedProperties["Hidden"] = true;
         table.Rows.Add( "a", 7, "hidden text" );
         var p = new ctlFilePreview();
         using ( Form f = Ui.Host( p ) )
         {
            p.Data = table;
            p.FileStatus = ctlFilePreview.FileStatusEnum.StatusTableOk;
            Control pnl = Ui.Child( p, "pnlFilePreview" );
            // On row 5 the first ControlDarkDark pixel marks where the drawn columns stop.
            Func<Bitmap, int> uncovered = b => Enumerable.Range( 1, b.Width - 2 ).First( x => Ui.Is( b.GetPixel( x, 5 ), SystemColors.ControlDarkDark ) );

            int shown = uncovered( Ui.Snap( pnl ) );
            p.HiddenColumnsProperty = "Hidden";
            Bitmap b2 = Ui.Snap( pnl );
            // Naming the Hidden property must drop the Secret column, moving that edge left by
            // more than 20 pixels.
            Assert.True( uncovered( b2 ) < shown - 20 );

            int h = RowLines( b2 ).First( y => y > 3 );
            int[] borders = HeaderBorders( b2, h / 2 );
            Assert.Equal( 3, borders.Length );
            // The first data row, y h + 2 to 2h: the string "a" must sit in the left half of its
            // column and the int 7 in the right half of its.
            int[] name = Ui.Ink( b2, h + 2, 2 * h, borders[0] + 1, borders[1] );
            int[] count = Ui.Ink( b2, h + 2, 2 * h, borders[1] + 1, borders[2] );
            Assert.True( name.Max() < ( borders[0] + borders[1] ) / 2 );
            Assert.True( count.Min() > ( borders[1] + borders[2] ) / 2 );
         }
      }

      [Fact]
      public void FilePreview_TableFromCallbacksTakesTitlesAlignmentAndCellTexts()
      {
         var p = new ctlFilePreview();
         // Column 1 is right-aligned, and each column is titled Column plus its index.
         p.TableColumnSetup += ( int col, out bool right, out string title ) => { right = col == 1; title = "Column" + col; };
         // Row 1 reports no cells, so it must stay empty; other rows show v plus the row index.
         p.TableCellText += ( int row, int col, out bool exists, out string text ) => { exists = row != 1; text = "v" + row; };
         using ( Form f = Ui.Host( p ) )
         {
            p.Cols = 2;
            p.Rows = 2;
            p.FileStatus = ctlFilePreview.FileStatusEnum.StatusCallbackTableOk;
            Bitmap b = Ui.Snap( Ui.Child( p, "pnlFilePreview" ) );

            int h = RowLines( b ).First( y => y > 3 );
            int[] borders = HeaderBorders( b, h / 2 );
            // The first ControlDarkDark pixel right of the second border on the header row: the
            // right edge of the last column.
            int end = Enumerable.Range( borders[1], b.Width - borders[1] ).First( x => Ui.Is( b.GetPixel( x, h / 2 ), SystemColors.ControlDarkDark ) );
            Assert.NotEmpty( Ui.Ink( b, 1, h, borders[1] + 1, end ) );
            // On row 0, v0 is left-aligned in column 0 and right-aligned in column 1.
            Assert.True( Ui.Ink( b, h + 2, 2 * h, borders[0] + 1, borders[1] ).Max() < ( borders[0] + borders[1] ) / 2 );
            Assert.True( Ui.Ink( b, h + 2, 2 * h, borders[1] + 1, end ).Min() > ( borders[1] + end ) / 2 );
            // Row 1, from y 2h + 2 to 3h, must hold no ink.
            Assert.Empty( Ui.Ink( b, 2 * h + 2, 3 * h, borders[0] + 1, end ) );
         }
      }

      [Fact]
      public void FilePreview_ErrorTextReplacesThePreview()
      {
         ctlFilePreview p = FilePreview( "a", "b" );
         using ( Form f = Ui.Host( p ) )
         {
            p.ShowRuler = true;
            p.FileStatus = ctlFilePreview.FileStatusEnum.StatusOk;
            // An error text switches the status to StatusError and hides the ruler even though
            // ShowRuler is on.
            p.PreviewErrorText = "The file cannot be read.";
            Assert.Equal( ctlFilePreview.FileStatusEnum.StatusError, p.FileStatus );
            Assert.False( Ui.Child( p, "pnlRuler" ).Visible );

            Control pnl = Ui.Child( p, "pnlFilePreview" );
            Bitmap b = Ui.Snap( pnl );
            // Without grid lines, the only ink is the message around the vertical middle; the top
            // rows stay blank.
            Assert.Empty( RowLines( b ) );
            Assert.NotEmpty( Ui.Ink( b, b.Height / 2 - 3, b.Height / 2 + 3, 1, b.Width - 1 ) );
            Assert.Empty( Ui.Ink( b, 2, 10, 1, b.Width - 1 ) );

            p.FileStatus = ctlFilePreview.FileStatusEnum.StatusOk;
            // Returning to StatusOk clears the error text.
            Assert.Equal( string.Empty, p.PreviewErrorText );
         }
      }

      [Fact]
      public void ShowError_FillsTheErrorDialogAndDetailsExpandIt()
      {
         string[] shown = null;
         int[] heights = new int[2];
         // The error dialog is modal, so its title and four named children are read from the timer
         // before the call below opens it.
         Ui.WhenShown<ErrorDialog>( d =>
         {
            shown = new[] { "$this", "txtErrorCode", "lblShortError", "lblDescription", "txtErrorDetails" }
               .Select( n => n == "$this" ? d.Text : Ui.Child( d, n ).Text ).ToArray();
            // Client heights before and after Details show whether the details area opens.
            heights[0] = d.ClientSize.Height;
            ( (Button)Ui.Child( d, "btnDetails" ) ).PerformClick();
            heights[1] = d.ClientSize.Height;
            Assert.False( Ui.Child( d, "btnHelp" ).Visible );
            ( (Button)Ui.Child( d, "btnClose" ) ).PerformClick();
         } );

         DialogResult result = baseMessageBox.ShowError( null, GALVETIX.Common.Mapper.ERRORCODE.LAUNCH_WEBPAGE,
            GALVETIX.Common.Mapper.STATUS.IMPORT_DATA, "http://localhost/", new Exception( "no browser" ) );

         // Closing with the Close button must return Cancel.
         Assert.Equal( DialogResult.Cancel, result );
         // The title comes from the status, the code field shows the numeric code, the short error
         // includes the link text, the description the support mail address and the details the
         // exception's message.
         Assert.Equal( "Importing data", shown[0] );
         Assert.Equal( ( (int)GALVETIX.Common.Mapper.ERRORCODE.LAUNCH_WEBPAGE ).ToString(), shown[1] );
         Assert.Contains( "http://localhost/", shown[2] );
         Assert.Contains( new GALVETIX.Common.Defs.URLConstants().cszSupportMail, shown[3] );
         Assert.Equal( "no browser", shown[4] );
         Assert.True( heights[1] > heights[0] );
      }

      [Fact]
      public void ErrorDialog_HelpRaisesHelpInvokedOnlyWithAHelpFile()
      {
         int helps = 0;
         GUIUtil.NoParamMethod count = () => helps++;
         // HelpInvoked is static, so the handler is removed in finally to keep it from counting in
         // other tests.
         ErrorDialog.HelpInvoked += count;
         try
         {
            using ( var d = new ErrorDialog() )
            {
               // The request before a help file is set must raise nothing; the one after must
               // raise HelpInvoked once.
               Ui.Raise( d, "OnHelpRequested", new HelpEventArgs( Point.Empty ) );
               Constants.cszHelpFile = "help.chm";
               Ui.Raise( d, "OnHelpRequested", new HelpEventArgs( Point.Empty ) );
            }
         }
         finally
         {
            Constants.cszHelpFile = string.Empty;
            ErrorDialog.HelpInvoked -= count;
         }
         Assert.Equal( 1, helps );
      }

      /// <summary>
      /// The product name is the title of the program's entry assembly: the test runs in a domain
      /// whose entry assembly is a small program titled "Titled Host" that calls ShowTitles.
      /// </summary>
      [Fact]
      public void MessageBoxShow_TitlesWithTheCustomTitleOrTheProductName()
      {
         string dir = AppDomain.CurrentDomain.BaseDirectory;
         var name = new AssemblyName( "TitledHost" );
         // Saved beside the test assemblies, so the new domain, sharing their base directory, can
         // load it.
         AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly( name, AssemblyBuilderAccess.Save, dir );
         ab.SetCustomAttribute( new CustomAttributeBuilder( typeof( AssemblyTitleAttribute ).GetConstructor( new[] { typeof( string ) } ), new object[] { "Titled Host" } ) );
         TypeBuilder tb = ab.DefineDynamicModule( "TitledHost", "TitledHost.exe" ).DefineType( "Program" );
         ILGenerator il = tb.DefineMethod( "Main", MethodAttributes.Public | MethodAttributes.Static, typeof( void ), Type.EmptyTypes ).GetILGenerator();
         // Main only calls ShowTitles; the InternalsVisibleTo attribute for TitledHost lets it
         // reach that internal method.
         il.Emit( OpCodes.Call, typeof( GUITests ).GetMethod( "ShowTitles", BindingFlags.NonPublic | BindingFlags.Static ) );
         il.Emit( OpCodes.Ret );
         ab.SetEntryPoint( tb.CreateType().GetMethod( "Main" ) );
         ab.Save( "TitledHost.exe" );

         // Executing the program makes it this domain's entry assembly; the titles come back
         // through the domain's data, then the domain is unloaded.
         AppDomain host = AppDomain.CreateDomain( "TitledHost", null, AppDomain.CurrentDomain.SetupInformation );
         host.ExecuteAssembly( Path.Combine( dir, "TitledHost.exe" ) );
         Assert.Equal( new[] { "Titled Host", "Custom" }, (string[])host.GetData( "titles" ) );
         AppDomain.Unload( host );
      }

      internal static void ShowTitles()
      {
         var titles = new List<string>();
         Action<Form> close = f => { titles.Add( f.Text ); f.Close(); };
         // Each WhenShown is armed before the blocking Show; the first box must carry the product
         // name, the second, after CustomTitle is set, Custom.
         Ui.WhenShown( close );
         baseMessageBox.Show( null, "text", MessageBoxButtons.OK, MessageBoxIcon.Information );
         baseMessageBox.CustomTitle = "Custom";
         Ui.WhenShown( close );
         baseMessageBox.Show( null, "text", MessageBoxButtons.OK, MessageBoxIcon.Information );
         AppDomain.CurrentDomain.SetData( "titles", titles.ToArray() );
      }

      [Fact]
      public void BaseDialog_CloseBoxRunsTheCancelButton()
      {
         var cancel = new Button();
         int clicks = 0;
         cancel.Click += ( s, e ) => clicks++;
         using ( var d = new baseDialog() )
         {
            d.Controls.Add( cancel );
            d.CancelButton = cancel;
            d.Show();
            // The close command sent by the close box, handed straight to Form.WndProc, must click
            // CancelButton once and leave the dialog open.
            Message close = Message.Create( d.Handle, 0x112, (IntPtr)0xF060, IntPtr.Zero );
            typeof( Form ).GetMethod( "WndProc", BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( d, new object[] { close } );
            Assert.Equal( 1, clicks );
            Assert.True( d.Visible );
         }
      }

      [Fact]
      public void BaseMultilineTextBox_ReturnDoesNotClickTheAcceptButton()
      {
         var accept = new Button();
         int clicks = 0;
         accept.Click += ( s, e ) => clicks++;
         var multiline = new baseMultilineTextBox();
         var single = new TextBox();
         using ( Form f = Ui.Host( multiline ) )
         {
            // The plain TextBox and the accept button join the same form, so both text boxes share
            // its AcceptButton.
            f.Controls.Add( single );
            f.Controls.Add( accept );
            f.AcceptButton = accept;
            multiline.Text = "line one";
            multiline.SelectionStart = multiline.TextLength;
            // Return in the multiline box must add a line break at the caret without clicking the
            // accept button; in the plain TextBox it must click it.
            Ui.Key( multiline, Keys.Return );
            Assert.Equal( 0, clicks );
            Assert.Equal( new[] { "line one", "" }, multiline.Lines );
            Ui.Key( single, Keys.Return );
            Assert.Equal( 1, clicks );
         }
      }

      [Fact]
      public void BaseNumericUpDown_CapsTheValueAtMaximum()
      {
         var n = new baseNumericUpDown();
         n.Maximum = 100;
         // A value above Maximum is capped rather than raising the ArgumentOutOfRangeException of
         // the standard NumericUpDown, and lowering Maximum pulls the value down with it.
         n.Value = 150;
         Assert.Equal( 100, n.Value );
         n.Maximum = 40;
         Assert.Equal( 40, n.Value );
      }

      [Fact]
      public void BaseLinkLabel_UnderlinesOnHoverAndLeavesRoomForItsImage()
      {
         var link = new baseLinkLabel();
         using ( Form f = Ui.Host( link ) )
         {
            // AlwaysUnderline is stored as HoverUnderline; entering switches to AlwaysUnderline
            // and leaving to NeverUnderline.
            link.LinkBehavior = LinkBehavior.AlwaysUnderline;
            Assert.Equal( LinkBehavior.HoverUnderline, link.LinkBehavior );
            Ui.Raise( link, "OnMouseEnter", EventArgs.Empty );
            Assert.Equal( LinkBehavior.AlwaysUnderline, link.LinkBehavior );
            Ui.Raise( link, "OnMouseLeave", EventArgs.Empty );
            Assert.Equal( LinkBehavior.NeverUnderline, link.LinkBehavior );

            link.Image = new Bitmap( 32, 8 );
            link.Text = "Go";
            // Setting Text to its own padded value must not pad it again.
            link.Text = link.Text;
            int pad = link.Text.Length - 2;
            Assert.True( pad > 2 );
            // Leading spaces make room for the image, and LinkArea covers only Go.
            Assert.Equal( new string( ' ', pad ) + "Go", link.Text );
            Assert.Equal( new LinkArea( pad, 2 ), link.LinkArea );
            Assert.Equal( Cursors.Hand, link.Cursor );
         }
      }

      [Fact]
      public void BasePanel_BorderColorKeepsAHiddenPanelHidden()
      {
         var panel = new basePanel { BorderStyle = BorderStyle.FixedSingle };
         panel.Hide();
         // Setting BorderColor on a hidden bordered panel must keep it hidden and store the
         // colour.
         panel.BorderColor = Color.Red;
         Assert.False( panel.Visible );
         Assert.Equal( Color.Red, panel.BorderColor );
      }

      [Fact]
      public void FilePreviewPanel_DoesNotEraseItsBackground()
      {
         var p = new ctlFilePreview();
         var b = new Bitmap( 20, 20 );
         using ( Graphics g = Graphics.FromImage( b ) )
         {
            g.Clear( Color.Red );
            // The bitmap is red before the background handler runs; staying red shows the panel
            // does not erase its background.
            Ui.Raise( Ui.Child( p, "pnlFilePreview" ), "OnPaintBackground", new PaintEventArgs( g, new Rectangle( 0, 0, 20, 20 ) ) );
         }
         Assert.True( Ui.Is( b.GetPixel( 10, 10 ), Color.Red ) );
         p.Dispose();
      }
   }
}
