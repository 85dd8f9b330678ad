/*
 * Draws a round knob whose pointer and optional tick marks sit on a 270-degree arc, and maps mouse
 * positions and arrow keys to an integer value. A press on the knob starts a drag. Each mouse move
 * converts the pointer's angle to a value through getValueFromPosition, and mouse up sets a final
 * value and ends the change. Every assignment to Value repaints and raises ValueChanged with the
 * old and new value, while OnChangeStart and OnChangeEnd bracket each adjustment. KnobUtility
 * supplies the color shading, the hit test and the inset circle used for the pointer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace GALVETIX.Common.GUI.Controls
{
    /// <summary>
    /// Handlers receive the value before and after each assignment to Value through
    /// KnobControlEventArgs.
    /// </summary>
    public delegate void ValueChangedEventHandler(object sender, KnobControlEventArgs e);

    public partial class KnobControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.Container components = null;

        // Values
        private int _Minimum = 0;
        /// <summary>
        /// Maximum minus Minimum is the divisor in every angle calculation, so the two must differ;
        /// with the defaults 0 and 25 each unit covers 270/25 = 10.8 degrees of arc.
        /// </summary>
        private int _Maximum = 25;
        /// <summary>
        /// Step between large tick marks; the paint loop adds it until passing Maximum, so it must
        /// be positive.
        /// </summary>
        private int _LargeChange = 5;
        /// <summary>
        /// Step between small tick marks, with the same positive requirement; arrow keys step by
        /// one, not by this value.
        /// </summary>
        private int _SmallChange = 1;
        private bool _ShowSmallScale = false;
        private bool _ShowLargeScale = true;

        /// <summary>
        /// Not clamped on assignment; only the mouse and keyboard paths keep it inside
        /// Minimum..Maximum.
        /// </summary>
        private int _Value = 0;
        // Returns whether the small scale is shown
        public bool ShowSmallScale
        {
            get
            { return _ShowSmallScale; }
            set
            {
                _ShowSmallScale = value;
                Refresh();
            }
        }

        // Returns whether the large scale is shown
        public bool ShowLargeScale
        {
            get
            { return _ShowLargeScale; }
            set
            {
                _ShowLargeScale = value;
                Refresh();
            }
        }

        // Return the minimum value
        public int Minimum
        {
            get
            { return _Minimum; }
            set
            {
                // Unlike the scale and step properties, changing the range does not repaint; the
                // new span shows on the next paint.
                _Minimum = value;
            }
        }

        // Returns the maximum value
        public int Maximum
        {
            get { return _Maximum; }
            set { _Maximum = value; }
        }

        // Returns the LargeChange
        public int LargeChange
        {
            get
            { return _LargeChange; }
            set
            {
                _LargeChange = value;
                Refresh();
            }
        }

        // Returns the SmallChange
        public int SmallChange
        {
            get
            { return _SmallChange; }
            set
            {
                _SmallChange = value;
                Refresh();
            }
        }

        // Public property to set the angle
        public int Value
        {
            get
            { return _Value; }

            set
            {
                // The arguments are built before the field is overwritten so they capture the
                // previous value; the event fires on every assignment, even when the value is
                // unchanged.
                KnobControlEventArgs e =
                    new KnobControlEventArgs(value, _Value);
                _Value = value;

                Refresh();
                OnValueChanged(this, e);
            }
        }

        // Event handler for ValueChanged event
        public event ValueChangedEventHandler ValueChanged;

        //OnValueChanged
        protected virtual void OnValueChanged(object sender,
            KnobControlEventArgs e)
        {
            if (null != ValueChanged)
                ValueChanged(sender, e);
        }

        /// <summary>
        /// Raised on a press over the knob and on every arrow key down, including auto-repeats, so
        /// handlers may see several starts before one end.
        /// </summary>
        public event EventHandler OnChangeStart;
        /// <summary>
        /// Raised on every mouse up, whether or not a drag had started, and on each arrow key
        /// release.
        /// </summary>
        public event EventHandler OnChangeEnd;

        //Degrees constant for the knob
        private const int degreeConst = 270;
        // Angle to offset from the bottom left to draw the knob control
        private const int degreeOffset = 135;
        /// <summary>
        /// Divisor for turning degrees into radians, as in angle times Math.PI over 180.
        /// </summary>
        private const int degreePI = 180;

        // Indicates if the knob is being rotated or dragged with the mouse
        private bool isKnobRotating = false;

        /// <summary>
        /// Knob bounds used for painting, hit tests and the pointer and tick radii.
        /// </summary>
        private Rectangle rKnob;
        /// <summary>
        /// Reference point that getValueFromPosition measures the pointer's angle from.
        /// </summary>
        private Point pKnob;
        private Rectangle rScale;

        /// <summary>
        /// Dotted pen for the ring drawn around the knob while the control has focus.
        /// </summary>
        private Pen DottedPen;
        private Brush bKnob;
        private Brush bKnobPoint;

        public KnobControl()
        {
            // The color is taken before the last constructor line changes BackColor, so it is the
            // opaque starting color darkened by 40 per channel.
            DottedPen = new Pen( KnobUtility.getDarkColor(this.BackColor,40));
            DottedPen.DashStyle = DashStyle.Dot;
            DottedPen.DashCap = DashCap.Flat;

            InitializeComponent();

            setDimensions();
            // Double-buffered user painting that redraws on resize keeps the knob from flickering
            // while it is dragged.
            SetStyle(ControlStyles.AllPaintingInWmPaint
                | ControlStyles.UserPaint
                | ControlStyles.DoubleBuffer
                | ControlStyles.ResizeRedraw
                | ControlStyles.FixedHeight
                | ControlStyles.FixedWidth, true);
            // Keeps the background's RGB but sets its alpha to zero, so the area outside the knob
            // is transparent.
            BackColor = Color.FromArgb(0, BackColor);
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            // Shortcut objects
            Graphics grfx = e.Graphics;
            grfx.SmoothingMode = SmoothingMode.AntiAlias;

            //Draw The Circle
            grfx.FillEllipse(bKnob, rKnob);
            grfx.SmoothingMode = SmoothingMode.AntiAlias;
            using (Pen pen = new Pen(BackColor))
                grfx.DrawEllipse(pen, rKnob);
            // OnGotFocus and OnLostFocus invalidate the control, so the focus rectangle and dotted
            // ring appear and vanish with focus.
            if (this.Focused)
            {
                ControlPaint.DrawFocusRectangle(grfx, this.ClientRectangle);
                grfx.DrawEllipse(DottedPen, rKnob);
            }

            // The pointer is a 6x6 inset circle centered on the point getKnobPosition places 10
            // pixels inside the knob's edge.
            Point p = getKnobPosition();
            using (Pen pen = new Pen(BackColor))
                KnobUtility.DrawInsetCircle(ref grfx,new Rectangle(p.X-3,p.Y-3,6,6),pen);



            // Ticks run from Minimum to Maximum in steps; small ticks are 3 pixels long and large
            // ones 5, both starting 7 pixels outside the knob's edge (see getMarkerPoint).
            using (Pen tickPen = new Pen(ForeColor,1))
            {
            if(_ShowSmallScale)
                for(int i=Minimum;i<=Maximum;i+=_SmallChange)
                {
                    grfx.DrawLine(tickPen,getMarkerPoint(0,i),getMarkerPoint(3,i));
                }
            if(_ShowLargeScale)
                for(int i=Minimum;i<=Maximum;i+=_LargeChange)
                {
                    grfx.DrawLine(tickPen,getMarkerPoint(0,i),getMarkerPoint(5,i));
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only presses strictly inside the knob's bounding rectangle start a drag;
            // isPointinRectangle excludes the edges.
            if (KnobUtility.isPointinRectangle(new Point(e.X, e.Y), rKnob))
            {
                isKnobRotating = true;
                StartChange();
            }
            base.OnMouseDown(e);
        }
        /// <summary>
        /// Claiming the four arrow keys as input keys makes them reach OnKeyDown instead of moving
        /// focus to another control.
        /// </summary>
        protected override bool IsInputKey(Keys key)
        {
            switch (key)
            {
                case Keys.Up:
                    return true;
                case Keys.Down:
                    return true;
                case Keys.Right:
                    return true;
                case Keys.Left:
                    return true;
            }
            return base.IsInputKey(key);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Any mouse up ends the drag; the release point sets a final value only when it lies
            // inside the knob, and EndChange is raised in every case.
            isKnobRotating = false;

            if (KnobUtility.isPointinRectangle(new Point(e.X, e.Y), rKnob))
            {
                // Calculate the Angle that the point e is at. (From point pKnob to e)
                Value = getValueFromPosition(new Point(e.X, e.Y));
            }
            Cursor = Cursors.Default;
            EndChange();
            base.OnMouseUp(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Moves only count while a press on the knob is held; each move assigns Value, so
            // ValueChanged fires for every mouse move during a drag.
            if (isKnobRotating)
            {
                Cursor = Cursors.Hand;
                Point p = new Point(e.X, e.Y);
                // Calculate the Angle that the point e is at. (From point pKnob to e)
                int newValue = getValueFromPosition(p);
                Value = newValue;
            }
            base.OnMouseMove(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            Invalidate();
            base.OnLostFocus (e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            Invalidate();
            base.OnGotFocus (e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Arrow keys step by one unit, and only while the value is still inside the range, so
            // the value stops at Minimum or Maximum.
            switch (e.KeyCode)
            {
                case Keys.Right:
                case Keys.Up:
                    StartChange();
                    if (_Value < Maximum)
                        Value = _Value + 1;
                    e.Handled = true;
                    break;
                case Keys.Left:
                case Keys.Down:
                    StartChange();
                    if (_Value > Minimum)
                        Value = _Value - 1;
                    e.Handled = true;
                    break;
            }
            if (e.Handled == true) 
                Refresh();
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Each arrow key release ends the adjustment that its key down started.
            switch (e.KeyCode)
            {
                case Keys.Right:
                case Keys.Up:
                    e.Handled = true;
                    EndChange();
                    break;
                case Keys.Left:
                case Keys.Down:
                    e.Handled = true;
                    EndChange();
                    break;
            }
            if (e.Handled == true)
                Refresh();
        }

        protected void StartChange()
        {
            if(OnChangeStart != null)
                OnChangeStart(this, EventArgs.Empty);
        }

        protected void EndChange()
        {
            if (OnChangeEnd != null)
                OnChangeEnd(this, EventArgs.Empty);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
                DottedPen.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            // 
            // KnobControl
            // 
            this.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.Name = "KnobControl";
            this.Resize += new System.EventHandler(this.KnobControl_Resize);

        }

        /// <summary>
        /// Reruns setDimensions, the same layout step the constructor runs, and then repaints.
        /// </summary>
        private void KnobControl_Resize(object sender, EventArgs e)
        {
            setDimensions();
            Refresh();
        }

        /// <summary>
        /// Lays the knob out in the largest square the control holds, leaving the 8 pixels around
        /// it that the tick marks reach into (see getMarkerPoint), and shades it from light at the
        /// top left to dark at the bottom right of the background colour.
        /// </summary>
        private void setDimensions()
        {
            int size = Math.Min(this.Width, this.Height);

            rKnob = new Rectangle(8, 8, size - 16, size - 16);
            pKnob = new Point(rKnob.X + rKnob.Width / 2, rKnob.Y + rKnob.Height / 2);
            bKnob = new LinearGradientBrush(rKnob, KnobUtility.getLightColor(this.BackColor, 55),
                KnobUtility.getDarkColor(this.BackColor, 55), LinearGradientMode.ForwardDiagonal);
        }

        /* Calculates the new endpoint position of the circle based on the new value.
		 */
        private Point getKnobPosition()
        {
            // Maps the value onto an arc that starts at 135 degrees, the lower left with screen y
            // pointing down, and ends at 405, the lower right. Integer arithmetic truncates before
            // the offset: with the defaults and Value 10, 270*10/25 = 108, plus 135 gives 243
            // degrees, the upper left. Equal Minimum and Maximum make this integer division throw.
            double degree = degreeConst * (Value - Minimum) / (Maximum - Minimum);
            degree = (degree + degreeOffset) * Math.PI / degreePI;

            // The point lies on a circle 10 pixels inside the knob's radius, around the center of
            // rKnob.
            return new Point((int)(Math.Cos(degree) * (rKnob.Width / 2-10) + rKnob.X + rKnob.Width / 2),
                (int)(Math.Sin(degree) * (rKnob.Width/ 2-10) + rKnob.Y + rKnob.Height / 2));
        }

        /* Calculates the new end point for the marker lines which are placed around the knob.
		 */
        private Point getMarkerPoint(int length,int tickValue)
        {
            // Same angle mapping as getKnobPosition, applied to the tick value passed in.
            double degree = degreeConst * (tickValue - Minimum) / (Maximum - Minimum);
            degree = (degree + degreeOffset) * Math.PI / degreePI;

            // The radius is half the knob width plus 7 minus length. For a 40-pixel knob a large
            // tick runs from radius 27 in to 22.
            return new Point((int)(Math.Cos(degree) * (rKnob.Width / 2-length+7) + rKnob.X + rKnob.Width / 2),
                (int)(Math.Sin(degree) * (rKnob.Width / 2-length+7) + rKnob.Y + rKnob.Height / 2));
        }

        /* Calculates the value of the parameter based on the position of the knob.
         */
        private int getValueFromPosition(Point p)
        {
            // Inverts the arc mapping by splitting on which side of pKnob the point lies, so each
            // half can use the arctangent of a slope.
            double degree = 0;
            int val = 0;

            // On the left half the slope's angle lies in -90..90 and is shifted by 45, so the
            // lower-left diagonal gives 0 and straight up gives 135. With the defaults, a point
            // level with and left of pKnob gives 45 degrees and (int)(45*25/270) = 4.
            if (p.X <= pKnob.X)
            {
                degree = (double)(pKnob.Y - p.Y) / (double)(pKnob.X - p.X);
                degree = Math.Atan(degree);
                degree = degree * 180 / Math.PI + 45;
                val = Minimum + (int)(degree * (Maximum - Minimum) / degreeConst);
            }
            else if (p.X > pKnob.X)
            {
                // On the right half the angle is shifted by 225, so straight up gives 135 and the
                // lower-right diagonal gives 270, which maps to 25 with the defaults.
                degree = (double)(p.Y - pKnob.Y) / (double)(p.X - pKnob.X);
                degree = Math.Atan(degree);
                degree = 225 + degree * 180 / Math.PI;
                val = Minimum + (int)(degree * (Maximum - Minimum) / degreeConst);
            }
            // Points below the knob give angles outside 0..270 and are pinned to the ends. A point
            // nearly straight down on the left gives about -45 degrees, value -4, clamped to
            // Minimum.
            if (val > Maximum)
                val = Maximum;
            if (val < Minimum)
                val = Minimum;

            return val;
        }

    }

    /// <summary>
    /// Carries the values before and after a Value assignment; the fields are public and the two
    /// may be equal.
    /// </summary>
    public class KnobControlEventArgs : EventArgs
    {
        public int newValue = 0;
        public int oldValue = 0;
        public KnobControlEventArgs(int ANewValue, int AOldValue)
        {
            newValue = ANewValue;
            oldValue = AOldValue;
        }
    }

    public class KnobUtility
    {
        /* Calculates the darker color using the color c for a value d
         */
        public static Color getDarkColor(System.Drawing.Color c, byte d)
        {
            // Subtracts d from each channel and floors at zero, so (100, 30, 200) with d = 40
            // gives (60, 0, 160); the result is opaque whatever the input alpha.
            byte R = 0;
            byte G = 0;
            byte B = 0;

            if (c.R > d)
            {
                R = (byte)(c.R - d);
            }

            if (c.G > d)
            {
                G = (byte)(c.G - d);
            }

            if (c.B > d)
            {
                B = (byte)(c.B - d);
            }

            return System.Drawing.Color.FromArgb(R, G, B);
        }

        /* Calculates the lighter color using the color c for a value d
		 */
        public static Color getLightColor(System.Drawing.Color c, byte d)
        {
            // Adds d to each channel and caps at 255, so a channel of 220 with d = 50 becomes 255;
            // the result is opaque.
            byte R = 255;
            byte G = 255;
            byte B = 255;

            if (c.R + d < System.Byte.MaxValue)
            {
                R = (byte)(c.R + d);
            }

            if (c.G + d < System.Byte.MaxValue)
            {
                G = (byte)(c.G + d);
            }

            if (c.B + d < System.Byte.MaxValue)
            {
                B = (byte)(c.B + d);
            }

            return System.Drawing.Color.FromArgb(R, G, B);
        }
        public static bool isPointinRectangle(Point p, Rectangle r)
        {
            bool ret = false;
            // Strict comparisons exclude points on all four edges, unlike Rectangle.Contains,
            // which includes the left and top edges.
            if (p.X > r.X && p.X < (r.X + r.Width) && p.Y > r.Y && p.Y < (r.Y + r.Height))
            {
                ret = true;
            }
            return ret;
        }

        /* Draw an Circle with a inset taht is in the Pen Graphics surface g, with the size of the rectangle r
		 */
        public static void DrawInsetCircle(ref Graphics g, Rectangle r, Pen p)
        {
            // Light and dark pens are p's color shifted by 50 per channel in each direction.
            Pen DarkPen = new Pen(KnobUtility.getDarkColor(p.Color, 50));
            Pen LightPen = new Pen(KnobUtility.getLightColor(p.Color, 50));

            /* Creates the Highlight and DarkerBorder of
             */
            for (int i = 0; i < p.Width; i++)
            {
                // Draws one ring per unit of pen width, each 1 pixel further in. Angles run
                // clockwise from the x axis, so the light half covers the right and lower side and
                // the dark half the left and upper side, which makes the circle look recessed.
                Rectangle r2 = new Rectangle(r.X + i, r.Y + i, r.Width - i * 2, r.Height - i * 2);
                g.DrawArc(LightPen, r2, -45, 180);
                g.DrawArc(DarkPen, r2, 135, 180);
            }
            DarkPen.Dispose();
            LightPen.Dispose();
        }
    }
}
