/*
 * Bordered panel from basePanel with background painting switched off: the empty OnPaintBackground
 * never clears the surface. Whatever paints the thumbnails must therefore cover the whole client
 * area, or older pixels stay visible.
 */
using System.Windows.Forms;

namespace GALVETIX.Common.GUI.Controls
{
    /// <summary>
    /// Panel designed to display thumbnails, our OnPaintBackground does nothing and prevents flickering during repaing
    /// </summary>
    internal class baseFilePreviewPanel : basePanel
    {
        #region Constructors
        public baseFilePreviewPanel() 
        {
        }
        #endregion
        #region OS Messages handling
        /// <summary>
        /// Panel does not need to be either erased or repainted, thumbnails will overwrite whole surface
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        #endregion
    }
}
