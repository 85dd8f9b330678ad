/*
 * Drives the custom WinForms controls through their protected handlers and checks the results in
 * events, properties and drawn pixels. Most tests host the control on a shown form with Ui.Host,
 * raise mouse and key handlers with Ui.Raise, and read pixels from DrawToBitmap or a screen
 * capture. The helpers Mouse and Darkest build left-button events and probe the knob's drawing
 * along a ray. The wizard test instead runs a design surface, so a page designer's Remove Page
 * verb acts on sited components.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALVETIX.Common.GUI.Controls;
using GALVETIX.Common.GUI.Controls.Wizard;
using Xunit;

namespace GALVETIX.Tests
{
   public class GUIControlsTests
   {
      /// <summary>
      /// A single left-button click at x, y in the control's own coordinates, with no wheel delta.
      /// </summary>
      static MouseEventArgs Mouse( int x, int y )
      {
         return new MouseEventArgs( MouseButtons.Left, 1, x, y, 0 );
      }

      /// <summary>The darkest pixel next to the ray from the centre of b at the angle, between the radii.</summary>
      static float Darkest( Bitmap b, double degrees, int r0, int r1 )
      {
         // Screen y grows downward, so 90 degrees points straight down and 135 to the lower left.
         double a = degrees * Math.PI / 180;
         // For each radius from r0 to r1 it samples the point on the ray and its neighbours one
         // pixel left and right, then returns the lowest brightness, so a thin line crossed by the
         // ray still registers. Example: at 135 degrees and radius 45 on a 100 by 100 bitmap, cos
         // gives -31.8, rounded to -32, so the middle sample is at (18, 82).
         return Enumerable.Range( r0, r1 - r0 + 1 ).SelectMany( r => new[] { -1, 0, 1 }.Select( d =>
            b.GetPixel( b.Width / 2 + d + (int)Math.Round( Math.Cos( a ) * r ), b.Height / 2 + (int)Math.Round( Math.Sin( a ) * r ) ).GetBrightness() ) ).Min();
      }

      [Fact]
      public void Knob_ValueFollowsTheMouseAndArrowKeys()
      {
         var knob = new KnobControl { Size = new Size( 100, 100 ) };
         var changes = new List<string>();
         int starts = 0, ends = 0;
         // Each change is recorded as old>new, so the assertion checks both the order and the
         // values.
         knob.ValueChanged += ( s, e ) => changes.Add( e.oldValue + ">" + e.newValue );
         knob.OnChangeStart += ( s, e ) => starts++;
         knob.OnChangeEnd += ( s, e ) => ends++;
         using ( Form f = Ui.Host( knob ) )
         {
            // Press at the top, move to the left, release at the right and a later move must
            // together produce exactly the changes 0>4 then 4>20, with one change start and one
            // change end.
            Ui.Raise( knob, "OnMouseDown", Mouse( 50, 20 ) );
            Ui.Raise( knob, "OnMouseMove", Mouse( 20, 50 ) );
            Ui.Raise( knob, "OnMouseUp", Mouse( 80, 50 ) );
            Ui.Raise( knob, "OnMouseMove", Mouse( 20, 50 ) );
            Assert.Equal( new[] { "0>4", "4>20" }, changes );
            Assert.Equal( new[] { 1, 1 }, new[] { starts, ends } );

            // From 25, an Up key pair followed by a Left key pair must leave 24, and the two pairs
            // bring both counters to 3.
            knob.Value = 25;
            Ui.Raise( knob, "OnKeyDown", new KeyEventArgs( Keys.Up ) );
            Ui.Raise( knob, "OnKeyUp", new KeyEventArgs( Keys.Up ) );
            Ui.Raise( knob, "OnKeyDown", new KeyEventArgs( Keys.Left ) );
            Ui.Raise( knob, "OnKeyUp", new KeyEventArgs( Keys.Left ) );
            Assert.Equal( 24, knob.Value );
            Assert.Equal( new[] { 3, 3 }, new[] { starts, ends } );
         }
      }

      /// <summary>
      /// With Minimum 10 and Maximum 20 the arc starts at 10 (lower left, 135 degrees) and ends at
      /// 20 (lower right, 405): ticks every 5 lie at 135, 270 and 405 degrees.
      /// </summary>
      [Fact]
      public void Knob_ScaleAndMouseValueStartAtMinimum()
      {
         var knob = new KnobControl { Size = new Size( 100, 100 ), Minimum = 10, Maximum = 20 };
         using ( Form f = Ui.Host( knob ) )
         {
            knob.Value = 10;
            // The bitmap is cleared to white first, so undrawn pixels read as full brightness and
            // tick marks stand out below 0.75.
            Bitmap b = new Bitmap( 100, 100 );
            using ( Graphics g = Graphics.FromImage( b ) )
               g.Clear( Color.White );
            knob.DrawToBitmap( b, new Rectangle( 0, 0, 100, 100 ) );
            // Radii 45 to 47 lie near the rim of the 100-pixel knob: ticks must be dark at 135,
            // 270 and 405, while 90 (straight down, in the gap of the arc), 180 and 315 carry no
            // tick and stay light.
            foreach ( double angle in new[] { 135.0, 270.0, 405.0 } )
               Assert.True( Darkest( b, angle, 45, 47 ) < 0.75f, angle.ToString() );
            foreach ( double angle in new[] { 90.0, 180.0, 315.0 } )
               Assert.True( Darkest( b, angle, 45, 47 ) > 0.8f, angle.ToString() );
            // the pointer (an inset circle 32 pixels out) stands at the start of the arc, about (27, 72)
            float[] pointer = Enumerable.Range( 22, 11 ).SelectMany( x => Enumerable.Range( 67, 11 ).Select( y => b.GetPixel( x, y ).GetBrightness() ) ).ToArray();
            Assert.True( pointer.Max() - pointer.Min() > 0.15f );

            // A press at the top (270 degrees) and release at the left (180 degrees) must give 11,
            // a value counted up from Minimum 10.
            Ui.Raise( knob, "OnMouseDown", Mouse( 50, 20 ) );
            Ui.Raise( knob, "OnMouseUp", Mouse( 20, 50 ) );
            Assert.Equal( 11, knob.Value );
         }
      }

      [Fact]
      public void Slider_PositionFollowsDragAndArrowKeys()
      {
         var slider = new NSSliderBar { Size = new Size( 110, 10 ) };
         var positions = new List<float>();
         int starts = 0, ends = 0;
         // The handler reads slider.Position itself, so the list holds the position as it stands
         // when each event fires.
         slider.OnPositionChanged += ( s, e ) => positions.Add( slider.Position );
         slider.OnChangeStart += ( s, e ) => starts++;
         slider.OnChangeEnd += ( s, e ) => ends++;
         using ( Form f = Ui.Host( slider ) )
         {
            // The drag, the move after release and the Right then Left key pairs must record
            // exactly 50, 75, 76 and 75, and starts and ends must each reach 3.
            Ui.Raise( slider, "OnMouseDown", Mouse( 55, 5 ) );
            Ui.Raise( slider, "OnMouseMove", Mouse( 80, 5 ) );
            Ui.Raise( slider, "OnMouseMove", Mouse( 200, 5 ) );
            Ui.Raise( slider, "OnMouseUp", Mouse( 200, 5 ) );
            Ui.Raise( slider, "OnMouseMove", Mouse( 30, 5 ) );
            foreach ( Keys key in new[] { Keys.Right, Keys.Left } )
            {
               Ui.Raise( slider, "OnKeyDown", new KeyEventArgs( key ) );
               Ui.Raise( slider, "OnKeyUp", new KeyEventArgs( key ) );
            }
            Assert.Equal( new[] { 50f, 75f, 76f, 75f }, positions );
            Assert.Equal( new[] { 3, 3 }, new[] { starts, ends } );

            // the filled part runs from the left end to the thumb
            slider.FillColor = Color.Red;
            Bitmap b = Ui.Snap( slider );
            Assert.True( Ui.Is( b.GetPixel( 10, 5 ), Color.Red ) && Ui.Is( b.GetPixel( 70, 5 ), Color.Red ) );
            Assert.False( Ui.Is( b.GetPixel( 95, 5 ), Color.Red ) );
         }
      }

      [Fact]
      public void Palette_EditsItsStopsAndBlend()
      {
         var palette = new PaletteView();
         int changes = 0;
         palette.OnBlendChanged += ( s, e ) => changes++;
         // Two added stops must yield stops at 0, 0.5 and 1 coloured Red, Blue, Red; 0.3 does not
         // appear among the positions.
         palette.AddValues( 0.3f, Color.Red );
         palette.AddValues( 0.5f, Color.Blue );
         Assert.Equal( new[] { 0f, 0.5f, 1f }, palette.Blend.Positions );
         Assert.Equal( new[] { Color.Red, Color.Blue, Color.Red }, palette.Blend.Colors );
         // 0.25 lies midway between Red at 0 and Blue at 0.5, so the expected mix is half of each:
         // 127, 0, 127.
         Assert.Equal( Color.FromArgb( 127, 0, 127 ), palette.ColorAtPosition( 0.25f ) );

         // UpdateColor recolours the existing stop at 0.5, and at 0.75, where no stop exists, adds
         // one, giving four colours.
         palette.UpdateColor( 0.5f, Color.Lime );
         palette.UpdateColor( 0.75f, Color.White );
         Assert.Equal( new[] { Color.Red, Color.Lime, Color.White, Color.Red }, palette.Blend.Colors );
         // RemoveValue reports whether a stop existed: true for 0.75, false for 0.9, leaving 0,
         // 0.5 and 1.
         Assert.True( palette.RemoveValue( 0.75f ) );
         Assert.False( palette.RemoveValue( 0.9f ) );
         Assert.Equal( new[] { 0f, 0.5f, 1f }, palette.Blend.Positions );
         // The second AddValues at 0.333 must not add a duplicate stop, and UpdateColor recolours
         // that single stop to White.
         palette.AddValues( 0.333f, Color.Green );
         palette.AddValues( 0.333f, Color.Yellow );
         palette.UpdateColor( 0.333f, Color.White );
         Assert.Equal( new[] { 0f, 0.333f, 0.5f, 1f }, palette.Blend.Positions );
         Assert.Equal( new[] { Color.Red, Color.White, Color.Lime, Color.Red }, palette.Blend.Colors );
         // Eight equals one change event for each of the nine edit calls above except the failed
         // removal.
         Assert.Equal( 8, changes );
      }

      [Fact]
      public void Palette_ClickAddsAStopWithTheColourChosenInTheDialog()
      {
         var palette = new PaletteView();
         palette.Blend = new ColorBlend { Colors = new[] { Color.Black, Color.White }, Positions = new[] { 0f, 1f } };
         using ( Form f = Ui.Host( palette ) )
         {
            // The colour dialog opened by the click is modal, so its OK button is clicked by a
            // timer armed beforehand.
            Ui.WhenShown<Form>( d => Ui.Button( d, "OK" ).PerformClick() );
            // The press at x 68 must add a stop at 0.25.
            Ui.Raise( palette, "OnMouseDown", Mouse( 68, 16 ) );

            Assert.Equal( new[] { 0f, 0.25f, 1f }, palette.Blend.Positions );
            // Accepting the dialog unchanged gives the new stop the blend's colour there: a
            // quarter of the way from black to white, 255 × 0.25 = 63.75, taken as 63.
            Assert.Equal( Color.FromArgb( 63, 63, 63 ).ToArgb(), palette.Blend.Colors[1].ToArgb() );
            Bitmap b = Ui.Snap( palette );
            // On the drawn strip x 128 must be brighter than x 40, since the blend runs from black
            // to white.
            Assert.True( b.GetPixel( 128, 16 ).GetBrightness() > b.GetPixel( 40, 16 ).GetBrightness() );
         }
      }

      [Fact]
      public void CheckedListBox_DrawsChecksAndImagesAndTogglesFromTheCheckColumn()
      {
         // Item 0 is checked with a red image, item 1 has none, item 2 is unchecked with a red
         // image, and item 3 is listed in AlwaysImageItems with the blue AlwaysImage.
         var list = new baseCheckedListBox { Size = new Size( 200, 100 ) };
         list.Items.AddRange( new object[] { "checked", "plain", "unchecked", "locked" } );
         Bitmap red = new Bitmap( 16, 16 ), blue = new Bitmap( 16, 16 );
         using ( Graphics g = Graphics.FromImage( red ) )
            g.Clear( Color.Red );
         using ( Graphics g = Graphics.FromImage( blue ) )
            g.Clear( Color.Blue );
         list.ItemImages = new ArrayList { red, null, red, null };
         list.AlwaysImageItems = new ArrayList { 3 };
         list.AlwaysImage = blue;
         list.SetItemChecked( 0, true );
         using ( Form f = Ui.Host( list ) )
         {
            Bitmap b = Ui.Snap( list );
            // Reads column x on the vertical middle of an item's row; h/2 and h + h/2 are the
            // centres of the first and second ItemHeight-wide squares from the left.
            Func<int, int, Color> at = ( item, x ) => b.GetPixel( x, list.GetItemRectangle( item ).Top + list.ItemHeight / 2 );
            int h = list.ItemHeight;
            // The checked item 0 shows its red image, while the unchecked item 2 shows it as an
            // opaque grey with saturation under 0.2.
            Assert.True( Ui.Is( at( 0, h + h / 2 ), Color.Red ) );
            Assert.False( Ui.Is( at( 2, h + h / 2 ), Color.Red ) );
            Assert.True( at( 2, h + h / 2 ).GetSaturation() < 0.2f && at( 2, h + h / 2 ).A == 255 );
            Assert.True( Ui.Is( at( 3, h / 2 ), Color.Blue ) );

            // WndProc is protected, so it is fetched by reflection and given raw messages; their
            // lParam is zero, so the cursor is first moved over the point to act on.
            MethodInfo wndProc = typeof( ListBox ).GetMethod( "WndProc", BindingFlags.NonPublic | BindingFlags.Instance );
            // Row 1 is hit in its check column, row 2 at x 100 over its text; both must end up
            // checked along with item 0.
            Cursor.Position = list.PointToScreen( new Point( h / 2, list.GetItemRectangle( 1 ).Top + h / 2 ) );
            wndProc.Invoke( list, new object[] { Message.Create( list.Handle, 0x201, IntPtr.Zero, IntPtr.Zero ) } );
            Cursor.Position = list.PointToScreen( new Point( 100, list.GetItemRectangle( 2 ).Top + h / 2 ) );
            wndProc.Invoke( list, new object[] { Message.Create( list.Handle, 0x203, IntPtr.Zero, IntPtr.Zero ) } );
            Assert.Equal( new object[] { 0, 1, 2 }, list.CheckedIndices.Cast<object>().ToArray() );
            // the toggled rows are repainted whole: their text is no longer grey on the screen
            Application.DoEvents();
            // CopyFromScreen reads what is actually painted, which relies on the host form sitting
            // on screen at a known point.
            var screen = new Bitmap( list.Width, list.Height );
            using ( Graphics g = Graphics.FromImage( screen ) )
               g.CopyFromScreen( list.PointToScreen( Point.Empty ), Point.Empty, list.Size );
            foreach ( int item in new[] { 1, 2 } )
            {
               Rectangle r = list.GetItemRectangle( item );
               // Scans 30 pixels of the row's middle from 2h, past the check and image squares,
               // and takes the darkest; it must be clearly darker than GrayText.
               Color darkest = Enumerable.Range( r.Left + 2 * h, 30 ).Select( x => screen.GetPixel( x, r.Top + h / 2 ) ).OrderBy( c => c.GetBrightness() ).First();
               Assert.True( darkest.GetBrightness() < SystemColors.GrayText.GetBrightness() - 0.1f, item + ": " + darkest );
            }
         }
      }

      [Fact]
      public void EditableCombo_CommitsOnEnterCancelsOnEscapeAndPostponesSelectionChanges()
      {
         var combo = new baseComboBoxWithEditableValue();
         combo.Items.AddRange( new object[] { "a", "b" } );
         int validating = 0, escapes = 0, postponed = 0;
         combo.Validating += ( s, e ) => validating++;
         combo.EscapeKey += ( s, e ) => escapes++;
         combo.PostponedSelectedIndexChanged += ( s, e ) => postponed++;
         using ( Form f = Ui.Host( combo ) )
         {
            // Setting Text alone arms no commit, so this Enter validates nothing; after
            // OnTextChanged, Enter is consumed and validates once, and a second Enter with no new
            // change adds nothing.
            combo.Text = "typed";
            Ui.Key( combo, Keys.Enter );
            Assert.Equal( 0, validating );
            Ui.Raise( combo, "OnTextChanged", EventArgs.Empty );
            Assert.True( Ui.Key( combo, Keys.Enter ) );
            Ui.Key( combo, Keys.Enter );
            Assert.Equal( 1, validating );

            // A fresh change arms Escape: the first press is consumed and raises EscapeKey, the
            // second is not, and the text stays "typed".
            Ui.Raise( combo, "OnTextChanged", EventArgs.Empty );
            Assert.True( Ui.Key( combo, Keys.Escape ) );
            Assert.False( Ui.Key( combo, Keys.Escape ) );
            Assert.Equal( 1, escapes );
            Assert.Equal( "typed", combo.Text );

            // The selection change arrives only after DoEvents lets the message loop run.
            combo.SelectedIndex = 1;
            Assert.Equal( 0, postponed );
            Application.DoEvents();
            Assert.Equal( 1, postponed );
         }
      }

      [Fact]
      public void WizardPageDesigner_RemovePageTakesThePageOutOfTheWizard()
      {
         // The designer host creates the wizard and pages as sited components, so GetDesigner can
         // return each page's designer.
         var surface = new DesignSurface( typeof( UserControl ) );
         var host = (IDesignerHost)surface.GetService( typeof( IDesignerHost ) );
         var wizard = (Wizard)host.CreateComponent( typeof( Wizard ) );
         var first = (WizardPage)host.CreateComponent( typeof( WizardPage ) );
         var second = (WizardPage)host.CreateComponent( typeof( WizardPage ) );
         foreach ( WizardPage page in new[] { first, second } )
         {
            // Each page goes both into Pages and among the wizard's child controls, the two places
            // the verb must clear.
            wizard.Pages.Add( page );
            wizard.Controls.Add( page );
         }

         var designer = (ComponentDesigner)host.GetDesigner( first );
         Assert.IsType<WizardPageDesigner>( designer );
         // Single fails the test unless exactly one verb is titled Remove Page.
         designer.Verbs.Cast<DesignerVerb>().Single( v => v.Text == "Remove Page" ).Invoke();

         Assert.Equal( new object[] { second }, wizard.Pages.ToArray() );
         Assert.DoesNotContain( first, wizard.Controls.Cast<Control>() );
         // The page must also leave the designer container, not only the wizard.
         Assert.DoesNotContain( first, host.Container.Components.Cast<IComponent>() );
         surface.Dispose();
      }
   }
}
