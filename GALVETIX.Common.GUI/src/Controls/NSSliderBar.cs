/*
 * Draws a slider track with a filled section and a button-shaped thumb, either horizontal or
 * vertical, and holds a float position. A left press on the track starts a drag. Presses and moves
 * convert the pointer to a position through CalculatePosition, and mouse up ends the drag. Arrow
 * keys along the orientation step by one hundredth of the range. Only an actual change to Position
 * raises OnPositionChanged, while OnChangeStart and OnChangeEnd bracket each adjustment. Painting
 * rebuilds the drawing rectangles first, and the mouse handlers hit-test against that layout.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace GALVETIX.Common.GUI.Controls
{
    public partial class NSSliderBar : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.Container components = null;

        private float minimum;
        private float maximum;
        private float position;
        private Color fillColor;
        private int buttonWidth;

        /// <summary>
        /// Last mouse point accepted from a press or a drag move.
        /// </summary>
        private Point ptMouse;
        private Orientation orientation;
        private DrawRectangles drawing;

        /// <summary>
        /// True from a left press inside the track until the next mouse up; mouse moves are ignored
        /// otherwise.
        /// </summary>
        bool inAction;

        /// <summary>
        /// Raised only when SetPosition stores a value different from the current one.
        /// </summary>
        public event EventHandler OnPositionChanged;
        /// <summary>
        /// Raised on each drag start and on each arrow key down, including auto-repeats.
        /// </summary>
        public event EventHandler OnChangeStart;
        /// <summary>
        /// Raised on every mouse up, even without a drag, and on each arrow key release.
        /// </summary>
        public event EventHandler OnChangeEnd;

        /// <summary>
        /// Areas OnPaint draws: slider gets a 3D border and is the drag hit area, position is
        /// filled with FillColor, and button is drawn as a push button.
        /// </summary>
        public struct DrawRectangles
        {
            public Rectangle slider;
            public Rectangle position;
            public Rectangle button;
        }
        public NSSliderBar()
        {
            InitializeComponent();

            minimum = 0;
            maximum = 100;
            fillColor = SystemColors.Highlight;
            buttonWidth = 10;
            orientation = Orientation.Horizontal;
            SetStyle(ControlStyles.AllPaintingInWmPaint
                | ControlStyles.UserPaint
                | ControlStyles.DoubleBuffer
                | ControlStyles.ResizeRedraw, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            // 
            // NSSliderBar
            // 
            this.Name = "NSSliderBar";
            this.Size = new System.Drawing.Size(150, 5);
        }

        /// <summary>
        /// Setting Minimum or Maximum neither repaints nor moves Position back into the range.
        /// </summary>
        public float Minimum
        {
            get
            { return minimum; }
            set
            { minimum = value; }
        }

        public float Maximum
        {
            get
            { return maximum; }
            set
            { maximum = value; }
        }

        /// <summary>
        /// Setting Position does not clamp; only the mouse and keyboard paths keep it within
        /// Minimum..Maximum.
        /// </summary>
        public float Position
        {
            get
            { return position; }
            set
            { SetPosition(value); }
        }

        public Orientation Orientation
        {
            get
            { return orientation; }
            set
            { SetOrientation(value); }
        }

        /// <summary>
        /// Span that scales both mouse offsets and the keyboard step.
        /// </summary>
        public float Range
        {
            get
            { return maximum - minimum; }
        }

        public Color FillColor
        {
            get
            { return fillColor; }
            set
            {
                fillColor = value;
                Invalidate();
            }
        }

        public int ButtonWidth
        {
            get
            { return buttonWidth; }
            set
            {
                buttonWidth = value;
                Invalidate();
            }
        }

        protected void SetOrientation(Orientation value)
        {
            orientation = value;
            Invalidate();
        }

        protected void SetPosition(float value)
        {
            // Compares before storing, so the event fires only on a real change, while the repaint
            // is requested either way.
            bool changed = (position != value);
            position = value;
            Invalidate();
            if (changed && OnPositionChanged != null)
                OnPositionChanged(this, EventArgs.Empty);
        }

        protected float CalculatePosition(Rectangle r, Point pt)
        {
            float position;

            // Horizontal positions grow left to right from r.Left, vertical ones bottom to top
            // from r.Bottom. With Minimum 0, Maximum 50, r.Left 10, width 100 and pt.X 60, the
            // result is 0 + 50*50/100 = 25; points past either end clamp to Minimum or Maximum.
            if (orientation == Orientation.Horizontal)
                position = Math.Min(Maximum, Math.Max(Minimum, Minimum + this.Range *
                    (float)(pt.X - r.Left) / (float)r.Width));
            else
                position = Math.Min(Maximum, Math.Max(Minimum, Minimum + this.Range *
                    (float)(r.Bottom - pt.Y) / (float)r.Height));

            return position;
        }
        /// <summary>
        /// The track leaves half a button at each end, so the button's centre runs from one end of
        /// the track to the other; the filled part runs from the Minimum end to the button's centre,
        /// inside the track's 2-pixel 3D border.
        /// </summary>
        protected void CalculateDrawRectangles()
        {
            Rectangle r = this.ClientRectangle;
            int half = buttonWidth / 2;
            float part = (position - minimum) / Range;

            if (orientation == Orientation.Horizontal)
            {
                drawing.slider = new Rectangle(r.Left + half, r.Top, r.Width - 2 * half, r.Height);
                int x = drawing.slider.Left + (int)(drawing.slider.Width * part);
                drawing.position = new Rectangle(drawing.slider.Left + 2, drawing.slider.Top + 2,
                    Math.Max(0, x - drawing.slider.Left - 2), Math.Max(0, drawing.slider.Height - 4));
                drawing.button = new Rectangle(x - half, r.Top, buttonWidth, r.Height);
            }
            else
            {
                drawing.slider = new Rectangle(r.Left, r.Top + half, r.Width, r.Height - 2 * half);
                int y = drawing.slider.Bottom - (int)(drawing.slider.Height * part);
                drawing.position = new Rectangle(drawing.slider.Left + 2, y,
                    Math.Max(0, drawing.slider.Width - 4), Math.Max(0, drawing.slider.Bottom - 2 - y));
                drawing.button = new Rectangle(r.Left, y - half, r.Width, buttonWidth);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;
            grfx.SmoothingMode = SmoothingMode.AntiAlias;

            // A disabled control gets a flat border, a slate gray fill and an inactive button.
            CalculateDrawRectangles();

            // Draw focus rectangle
            if (this.Focused)
                ControlPaint.DrawFocusRectangle(grfx, this.ClientRectangle);

            // Draw the slider
            ControlPaint.DrawBorder3D(grfx, drawing.slider,
                this.Enabled ? Border3DStyle.Bump : Border3DStyle.Flat);

            // Fill the position indicator
            using (Brush brush = new SolidBrush(
                this.Enabled ? this.FillColor : Color.LightSlateGray))
                grfx.FillRectangle(brush, drawing.position);

            // Draw the button
            ControlPaint.DrawButton(grfx, drawing.button,
                this.Enabled ? ButtonState.Normal : ButtonState.Inactive );
            base.OnPaint(e);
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

        /// <summary>
        /// Press and drag both route through here, so every mouse update passes the clamping in
        /// CalculatePosition and the change check in SetPosition.
        /// </summary>
        private void ProcessMouse(Point mousePt)
        {
            this.Position = this.CalculatePosition(drawing.slider, mousePt);
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Mouse location
            this.ptMouse.X = e.X;
            this.ptMouse.Y = e.Y;

            // Determine if we are dragging
            inAction = ((e.Button == MouseButtons.Left) && drawing.slider.Contains(this.ptMouse));

            // If we are not then no more to do
            if (!inAction)
                return;

            // Other presses returned above, before base.OnMouseDown, so MouseDown subscribers only
            // see presses that start a drag; this press also jumps the position straight to the
            // clicked point.
            StartChange();

            // Claclulate the new posiion and raise the event
            ProcessMouse(this.ptMouse);

            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Only if we are dragging
            if (!inAction)
                return;

            // Mouse location
            this.ptMouse.X = e.X;
            this.ptMouse.Y = e.Y;

            // Build a Rect that extends the slider bar control by the
            // width of a button half thumb width.
            // This is to allow us to shoot off the ends of the bar in 
            // either direction.
            Rectangle r = this.drawing.slider;
            // The button's width is used on both axes. With a 10-pixel button the area extends 5
            // pixels past each end, where points clamp to Minimum or Maximum, and moves beyond it
            // leave the position unchanged.
            if (orientation == Orientation.Horizontal)
                r.Inflate(this.drawing.button.Width / 2, 0);
            else
                r.Inflate(0, this.drawing.button.Width / 2);

            // If we are outside the shortened shaft then no action
            if (r.Contains(ptMouse))
                ProcessMouse(ptMouse);

            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            inAction = false;
            EndChange();
            base.OnMouseUp(e);
        }


        protected override bool IsInputKey(Keys key)
        {
            // Only the arrows along the current orientation are claimed, so those reach OnKeyDown
            // instead of moving focus.
            if (orientation.Equals(Orientation.Vertical))
                return key.Equals(Keys.Up) || key.Equals(Keys.Down);
            else if (orientation.Equals(Orientation.Horizontal))
                return key.Equals(Keys.Left) || key.Equals(Keys.Right);
            else
                return base.IsInputKey(key);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Each press moves one hundredth of the range, 0.5 for a range of 0..50, and is
            // clamped at the ends.
            float delta = (maximum - minimum) / 100;

            switch (e.KeyCode)
            {
                case Keys.Up:
                case Keys.Right:
                    StartChange();
                    this.Position = Math.Min(maximum, Position + delta);
                    e.Handled = true;
                    break;
                case Keys.Down:
                case Keys.Left:
                    StartChange();
                    this.Position = Math.Max(minimum, Position - delta);
                    e.Handled = true;
                    break;
            }
            if (e.Handled == true) 
                Refresh();
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Releasing an arrow key ends the adjustment its key down started.
            switch (e.KeyCode)
            {
                case Keys.Up:
                case Keys.Right:
                    e.Handled = true;
                    EndChange();
                    break;
                case Keys.Down:
                case Keys.Left:
                    e.Handled = true;
                    EndChange();
                    break;
            }
            if (e.Handled == true)
                Refresh();
        }

        protected void StartChange()
        {
            if (OnChangeStart != null)
                OnChangeStart(this, EventArgs.Empty);
        }
        protected void EndChange()
        {
            if (OnChangeEnd != null)
                OnChangeEnd(this, EventArgs.Empty);
        }

    }
}
