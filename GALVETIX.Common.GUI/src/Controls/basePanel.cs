/*
 * Panel that paints its own one-pixel border in BorderColor when BorderStyle is FixedSingle. The
 * window procedure first lets the base control do its normal non-client painting. It then draws
 * over the frame through a window device context obtained from User32, so the chosen colour
 * replaces the system border. Changing BorderColor hides and reshows the panel, which makes the
 * system send a fresh non-client paint and redraw the border in the new colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GALVETIX.Common.GUI.Win32;

namespace GALVETIX.Common.GUI.Controls
{
    /// <summary>
    /// Panel supporting custom colored borders
    /// </summary>
    public class basePanel : Panel
    {
        #region Instance Variables
        /// <summary>
        /// Border color
        /// </summary>
        private Color   _borderColor = Color.Black;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public basePanel() : base()
        {
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Border color
        /// </summary>
        public Color BorderColor
        {
            get { return _borderColor; }
            set { 
                _borderColor = value; 
                // Hiding and then showing forces the frame to be repainted; a plain Invalidate
                // repaints only the client area and would leave the old border colour. A hidden
                // panel stays hidden and gets the new colour when it is shown.
                if (Visible) {
                    Hide();
                    Show();
                }
            }
        }
        #endregion

        #region OS Messages handling
        /// <summary>
        ///  Handle NCPaint (enables custom colored borders)
        /// </summary>
        protected override void WndProc(ref Message m) 
        {
            // The base runs first so the default border is drawn before it is overdrawn below; in
            // the other order the default painting would cover the custom colour.
            base.WndProc(ref m);

            switch ((Msgs)m.Msg) {
                case Msgs.WM_NCPAINT: // Border being painted
                    if (BorderStyle == BorderStyle.FixedSingle){
                        IntPtr hdc = User32.GetWindowDC(m.HWnd);
                        Graphics   g = Graphics.FromHdc(hdc);
                        // A rectangle border needs at least two pixels each way to show its edges.
                        // For a panel sized 200×1, a single line from (0,0) to (199,0) covers the
                        // whole window instead.
                        if (Size.Height == 1 || Size.Width == 1) {
                            using (Pen pen = new Pen(BorderColor))
                                g.DrawLine(pen, new Point(0,0), new Point(Size.Width-1, Size.Height-1));
                        } else {
                            ControlPaint.DrawBorder(g, new Rectangle(0, 0, Size.Width, Size.Height), BorderColor, ButtonBorderStyle.Solid);
                        }
                        // The Graphics wraps the window DC, so it is disposed before the DC is
                        // released.
                        g.Dispose();
                        User32.ReleaseDC(m.HWnd, hdc);
                        // A zero result marks the non-client paint as handled.
                        m.Result = IntPtr.Zero;
                    }
                    break;
            }
        }
        #endregion
    }
}
