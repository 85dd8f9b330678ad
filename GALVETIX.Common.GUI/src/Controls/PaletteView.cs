/*
 * Shows a horizontal colour gradient and lets the user add gradient stops by clicking it and
 * choosing a colour. The stops are kept as two parallel lists, one of colours and one of positions
 * from 0 to 1. Every public edit rebuilds the cached blend through GetPaletteItems, repaints the
 * strip and raises OnBlendChanged. OnPaint fills the inset strip from that cached blend and then
 * draws a triangle marker under each stop. Mouse clicks are turned into a position by ValuesAt,
 * which interpolates the current colour to seed the colour dialog.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace GALVETIX.Common.GUI.Controls
{
	public class PaletteView : System.Windows.Forms.UserControl
	{

		private const int markerSize = 8;
		private const string PositionFormat = "0.00";

		// Color Blend implementation
		private ArrayList colors = new ArrayList();
		/// <summary>
		/// Entry i here and entry i in colors describe one stop, so every insert or removal changes
		/// both lists at the same index.
		/// </summary>
		private ArrayList positions = new ArrayList();
		/// <summary>
		/// Snapshot rebuilt after each edit; painting and ValuesAt treat null as "no stops".
		/// </summary>
		private ColorBlend blend = null;

		// Color Blend event
		public event EventHandler OnBlendChanged = null;

		// Required designer variable.
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ColorDialog colorDialog;

		public PaletteView()
		{
			InitializeComponent();
			// OnPaint clears the whole client area itself, so Opaque skips the separate background
			// erase and double buffering avoids flicker.
			SetStyle( ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			this.BackColor = global::System.Drawing.Color.Black;
			this.Name = "PaletteView";
			this.Size = new global::System.Drawing.Size(256, 32);
		}
		#endregion

		#region Blend Property

		public ColorBlend Blend
		{
			get
			{
				return GetPaletteItems();
			}
			set
			{
				SetPaletteItems( value );
			}
		}

		#region New Color Palette Implementation

		/// <summary>
		/// Normalizes the stored lists in place before copying them out, because
		/// LinearGradientBrush.InterpolationColors needs the first position at 0 and the last at 1.
		/// Returns null when there are no stops.
		/// </summary>
		public ColorBlend GetPaletteItems()
		{
			int count = colors.Count;
			if ( 0 == count )
			{
				return null;
			}

			if ( 0.0 < (float)positions[0] )
			{
				positions[0] = (float)0.0;
			}

			if ( 1.0 > (float)positions[count-1] )
			{
				// A lone stop becomes two stops of the same colour, at 0 and 1.
				if ( 1 == count )
				{
					positions.Add( (float)1.0 );
					colors.Add( Color.FromArgb( ((Color)colors[0]).ToArgb() ) );
				}
				else
					positions[count-1] = (float)1.0;
			}

			ColorBlend b = new ColorBlend( colors.Count );
			for ( int i = 0; i < colors.Count; i++ )
			{
				b.Colors[i] = (Color)colors[i];
				b.Positions[i] = (float)positions[i];
			}

			return b;
		}

		/// <summary>
		/// Replaces all stops with a copy of value, or clears them on null, then repaints and
		/// notifies listeners.
		/// </summary>
		public void SetPaletteItems( ColorBlend value )
		{
			colors.Clear();
			positions.Clear();

			if ( null != value )
			{
				for ( int i = 0; i < value.Positions.Length; i++ )
				{
					colors.Add( value.Colors[i] );
					positions.Add( value.Positions[i] );
				}
				// Reading Blend runs GetPaletteItems, which pins the end positions to 0 and 1.
				blend = Blend;
			}
			else
				blend = null;

			Invalidate();

			if ( null != OnBlendChanged )
			{
				OnBlendChanged( this, EventArgs.Empty );
			}
		}

		#endregion

		#endregion // Blend Property

		/// <summary>
		/// Compares positions rounded to two decimals as text, so 0.333 matches a stored 0.334
		/// because both format as "0.33". Returns the first match or -1.
		/// </summary>
		public int IndexOf( float position )
		{
			int indx = -1;
			string pos = position.ToString(PositionFormat);
			for ( int i = 0; i < positions.Count; i++ )
			{
				float fi = (float)positions[i];
				if ( fi.ToString(PositionFormat) == pos )
				{
					indx = i;
					break;
				}
			}
			return indx;
		}

		public bool IsInPalette( float position )
		{
			return ( 0 <= IndexOf( position ) );
		}

		/// <summary>
		/// Linear interpolation of RGB between the two stops around position; for example, 0.25
		/// between black at 0 and white at 0.5 gives mu 0.5 and (127,127,127). Alpha is dropped,
		/// and black is returned when no pair of stops brackets the position.
		/// </summary>
		public Color ColorAtPosition( float position )
		{
			Color c = Color.Black;

			for ( int i = 1; i < positions.Count; i++ )
			{
				float p1 = (float)positions[i-1];
				float p2 = (float)positions[i];
				if ( p1 <= position && position <= p2 )
				{
					Color c1 = (Color)colors[i-1];
					Color c2 = (Color)colors[i];
					float mu = ( position - p1 ) / ( p2 - p1 );
					int r = (int)( c1.R + mu * ( c2.R - c1.R ) );
					int g = (int)( c1.G + mu * ( c2.G - c1.G ) );
					int b = (int)( c1.B + mu * ( c2.B - c1.B ) );
					
					c = Color.FromArgb( r, g, b );
					break;
				}
			}
			return c;
		}

		/// <summary>
		/// Maps an x offset to a position in the strip; with the default 256 by 32 size the strip
		/// runs from x 8 to 248, so offset 128 gives (128 - 8) / 240 = 0.5. Offsets outside the
		/// strip, or an empty blend, leave the defaults.
		/// </summary>
		public void ValuesAt( int offset, out Color color, out float position, out bool inPalette )
		{
			color = Color.Black;
			position = 0.0f;
			inPalette = false;
			if ( null == blend )
				return;

			Rectangle r = PaleteRectangle();
			if ( offset < r.Left  ||  offset > r.Right )
				return;

			position = (float)( offset - r.Left ) / r.Width;
			inPalette = IsInPalette(position);

			for ( int i = 1; i < positions.Count; i++ )
			{
				float p1 = (float)positions[i-1];
				float p2 = (float)positions[i];
				if ( p1 <= position && position <= p2 )
				{
					Color c1 = (Color)colors[i-1];
					Color c2 = (Color)colors[i];
					float mu = ( position - p1 ) / ( p2 - p1 );
					int rr = (int)( c1.R + mu * ( c2.R - c1.R ) );
					int gg = (int)( c1.G + mu * ( c2.G - c1.G ) );
					int bb = (int)( c1.B + mu * ( c2.B - c1.B ) );
					
					color = Color.FromArgb( rr, gg, bb );
					return;
				}
			}
		}

		/// <summary>
		/// Insets the client area by markerSize on each side and 4 at top and bottom, leaving room
		/// below the strip for the markers.
		/// </summary>
		Rectangle PaleteRectangle()
		{
			Rectangle r = this.ClientRectangle;
			int m = 4;
			return Rectangle.Inflate( r, -markerSize, -m );
		}

		/// <summary>
		/// With one colour the strip is filled solid. Otherwise the brush end colours are replaced
		/// by the full blend.
		/// </summary>
		public static void PaintColorBlend( ColorBlend blend, Graphics g, Rectangle r )
		{
			if ( null == blend )
				return;

			Brush brush;

			if ( 1 == blend.Colors.Length )
			{
				using ( brush = new SolidBrush( blend.Colors[0] ) )
					g.FillRectangle( brush, r );
				return;
			}

			Color colorFrom = blend.Colors[0];
			Color colorTo = blend.Colors[ blend.Colors.Length - 1 ];

			using ( LinearGradientBrush gradient = new LinearGradientBrush( r, colorFrom, colorTo, LinearGradientMode.Horizontal ) )
			{
				gradient.InterpolationColors = blend;
				g.FillRectangle( gradient, r );
			}
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			g.Clear( this.BackColor );
			ControlPaint.DrawBorder( g, this.ClientRectangle, ControlPaint.Light( this.BackColor ), ButtonBorderStyle.Solid );

			if ( null == blend )
				return;

			Rectangle r = PaleteRectangle();
			PaintColorBlend( blend, g, r );

			// Draw markers
			DrawBlendMarkers( e );
		}

		protected void DrawBlendMarkers( PaintEventArgs e )
		{
			if ( null == blend )
				return;

			Graphics g = e.Graphics;
			int m = 4;
			Rectangle r = PaleteRectangle();
			int backArgb = this.BackColor.ToArgb();
			int testArgb = Color.FromArgb( 128, 128, 128 ).ToArgb();

			// Compares packed ARGB values as signed ints; on the default black background the
			// markers are outlined in white.
			Color pen_color = ( backArgb < testArgb ? Color.White : Color.Black );

			Pen pen = new Pen( pen_color );
			Point[] points = new Point[4];
			for ( int i = 0; i < positions.Count; i++ )
			{
				// Each marker is a triangle 8 pixels wide whose tip touches the strip's bottom
				// edge. points[3] repeats points[0] to close the outline.
				int x = r.Left + (int)( (float)positions[i] * r.Width );
				int y = r.Bottom + m;
				points[0].X = x - m;
				points[0].Y = y;
				points[1].X = x;
				points[1].Y = y - m;
				points[2].X = x + m;
				points[2].Y = y;
				points[3].X = points[0].X;
				points[3].Y = points[0].Y;
				using ( Brush brush = new SolidBrush( (Color)colors[i] ) )
					g.FillPolygon( brush, points );
				g.DrawPolygon( pen, points );
			}
			pen.Dispose();
		}

		/// <summary>
		/// MouseMove listeners are only notified while the pointer is over the strip.
		/// </summary>
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			if ( !PaleteRectangle().Contains( new Point( e.X, e.Y ) ) )
				return;

			base.OnMouseMove (e);
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			// Click inside palette
			Rectangle r = PaleteRectangle();

			if ( !r.Contains( new Point( e.X, e.Y ) ) )
				return;

			Color color = Color.Black;
			float position = (float)0.0;
			bool inPalette;

			// The colour under the click seeds the dialog, so accepting it unchanged adds a stop
			// with the existing gradient colour.
			ValuesAt( e.X, out color, out position, out inPalette );

			colorDialog.AnyColor = true;
			colorDialog.FullOpen = true;
			colorDialog.Color = color;
			DialogResult result = colorDialog.ShowDialog();
			if ( !result.Equals( DialogResult.OK ) )
				return;

			// AddValues ignores a position that already has a stop at two decimals, so clicking an
			// existing marker changes nothing.
			AddValues( position, colorDialog.Color );
			Invalidate();
		}

		public void UpdateColor( float position, Color color )
		{
			// IndexOf compares positions at two decimals. When no stop is found, a new stop is added.
			int indx = IndexOf( position );
			if ( -1 >= indx )
			{
				AddValues( position, color );
				return;
			}
			colors[indx] = color;
			blend = Blend;
			Invalidate();

			// Notify the listener
			if ( null != OnBlendChanged )
			{
				OnBlendChanged( this, EventArgs.Empty );
			}
		}

		public void AddValues( float position, Color color )
		{
			int indx = IndexOf( position );
			if ( -1 < indx )
				return;

			// The first stop ever added ignores position and creates two stops of that colour, at
			// 0 and 1.
			bool atLimits = ( 0 == positions.Count );

			if ( atLimits )
			{
				positions.Add( (float)0.0 );
				positions.Add( (float)1.0 );

				colors.Add( color );
				colors.Add( color );
			}
			else
			{
				// Add in order
				positions.Add( position );
				// After sorting, the new position's index is where its colour must go, so the two
				// lists stay aligned.
				positions.Sort();
				int index = positions.IndexOf( position );
				colors.Insert( index, color );
			}
			// No repaint here; OnMouseDown invalidates after calling this.
			blend = Blend;

			// Notify the listener
			if ( null != OnBlendChanged )
			{
				OnBlendChanged( this, EventArgs.Empty );
			}
		}

		public bool RemoveValue( float position )
		{
			return RemoveValueAt( IndexOf( position ) );
		}

		/// <summary>
		/// Returns false for an out-of-range index.
		/// </summary>
		public bool RemoveValueAt( int index )
		{
			bool b = false;
			if ( 0 > index || positions.Count <= index )
				return b;

			b = true;

			positions.RemoveAt( index );
			colors.RemoveAt( index );

			// The setter re-normalizes the stops, so removing the first stop moves the next one to
			// 0. Removing the last remaining stop leaves blend null. The setter also repaints and
			// raises OnBlendChanged, so listeners are notified here and again below.
			Blend = GetPaletteItems();
			Invalidate();

			// Notify the listener
			if ( null != OnBlendChanged )
			{
				OnBlendChanged( this, EventArgs.Empty );
			}

			return b;
		}
	}
}
