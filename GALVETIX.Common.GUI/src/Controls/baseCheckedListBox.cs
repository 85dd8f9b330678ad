/*
 * Owner-drawn checked list that draws each row as a check column, an optional item image and
 * coloured text, and takes over mouse clicks so that checks toggle from the check column.
 * OnDrawItem reads HighlightedItems, ItemImages, AlwaysImageItems and AlwaysChecked. Each list is
 * keyed by item position, not by item value. Rows whose index is in AlwaysImageItems show
 * AlwaysImage instead of a checkbox. WndProc computes the same check column, one item-height wide,
 * and handles the two mouse messages itself before they reach the base control.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using GALVETIX.Common.GUI.Win32;

namespace GALVETIX.Common.GUI.Controls
{
	/// <summary>
	/// Summary description for baseCheckedListBox.
	/// </summary>
	public class baseCheckedListBox : CheckedListBox
	{
        #region Constants
        /// <summary>
        /// Inset in pixels between the square check column and the glyph drawn inside it.
        /// </summary>
        private const int ciCheckImagePadding = 1;
        #endregion

        #region Instance Variables

        /// <summary>
        /// Item cannot be unchecked
        /// </summary>
        private   bool      _alwayschecked = false;

        /// <summary>
        /// Indexes of items that are to be highlighted
        /// </summary>
        private   ArrayList _highlightedItems = null;

        /// <summary>
        /// Image list of item images
        /// </summary>
        private   ArrayList _imagelist = null;

        /// <summary>
        /// Indexes of items that will display always checked image
        /// </summary>
        private   ArrayList _alwaysimagelist = null;

        /// <summary>
        /// Item image used when AlwaysChecked is true
        /// </summary>
        private   Image     _alwaysimage = null;
        #endregion
        #region Constructors
        public baseCheckedListBox()
        {
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Item cannot be unchecked
        /// </summary>
        public bool AlwaysChecked
        {
            get {return _alwayschecked; }
            set {_alwayschecked = value; }
        }

        /// <summary>
        /// Indexes of items that are to be highlighted
        /// </summary>
        public ArrayList HighlightedItems
        {
            get { return _highlightedItems; }
            // Only this setter repaints; changing AlwaysChecked, ItemImages, AlwaysImageItems or
            // AlwaysImage shows only on the next redraw.
            set { _highlightedItems = value; Invalidate(); }
        }

        /// <summary>
        /// Item images list
        /// </summary>
        public ArrayList ItemImages
        {
            get { return _imagelist ; }
            set { _imagelist = value; }
        }

        /// <summary>
        /// Items that will always display image (such as lock icon)
        /// </summary>
        public ArrayList AlwaysImageItems
        {
            get { return _alwaysimagelist; }
            set { _alwaysimagelist = value; }
        }

        /// <summary>
        /// Image to display for items specified in the AlwaysImageItems list
        /// </summary>
        public Image AlwaysImage
        {
            get { return _alwaysimage; }
            set { _alwaysimage = value; }
        }

        #endregion

        #region OS messages handling
        /// <summary>
        /// Custom drawing
        /// </summary>
        protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
        {
            // With no items there is no row to look up, so drawing is left to the base.
            if (Items.Count == 0) {
                base.OnDrawItem(e);
                return;
            }
            e.DrawBackground();
            // The check column is a square as wide as the row is high. For example, bounds
            // (0,32,200,16) give the column (0,32,16,16) and, with padding 1, the glyph rectangle
            // (1,33,14,14).
            Rectangle   rcCheckBox      = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Height, e.Bounds.Height);
            Rectangle   rcCheckCheck    = new Rectangle(e.Bounds.X+ciCheckImagePadding, e.Bounds.Y+ciCheckImagePadding, 
                                                        e.Bounds.Height-(2*ciCheckImagePadding), e.Bounds.Height-(2* ciCheckImagePadding));
            
            e.Graphics.FillRectangle(SystemBrushes.Window,rcCheckBox);
            // AlwaysChecked takes priority over AlwaysImageItems, which takes priority over the
            // real check state.
            if (AlwaysChecked) {
                ControlPaint.DrawMenuGlyph(e.Graphics, rcCheckCheck, MenuGlyph.Checkmark);
            } else if (AlwaysImageItems != null && AlwaysImageItems.Contains(e.Index)) {
                e.Graphics.DrawImage(AlwaysImage, rcCheckCheck);
            } else {
                ControlPaint.DrawCheckBox(e.Graphics, rcCheckCheck, ButtonState.Flat | (this.CheckedIndices.Contains(e.Index) ? ButtonState.Checked : ButtonState.Normal));
            }
            // ix is the x position where the next content starts, right after the check column.
            int   ix = rcCheckBox.Right;
            if (ItemImages != null) {
                // ItemImages needs an entry for every drawn index. A null entry leaves the image
                // cell empty, but ix still advances so the text stays aligned across rows. Checked
                // rows show the image as is; unchecked rows show the version from
                // GUIFunctions.GetDisabledImage.
                if (ItemImages[e.Index] != null) {
                    if (CheckedIndices.Contains(e.Index))
                        e.Graphics.DrawImage( (Image) ItemImages[e.Index], ix, e.Bounds.Y, e.Bounds.Height, e.Bounds.Height);
                    else
                        using (Bitmap copy = new Bitmap((Image)ItemImages[e.Index]))
                        using (Image disabled = GUIFunctions.GetDisabledImage(this, copy))
                            e.Graphics.DrawImage( disabled, ix, e.Bounds.Y, e.Bounds.Height, e.Bounds.Height);
                }
                ix+= e.Bounds.Height;
            }
            // Unchecked rows that are not kept checked by AlwaysChecked or AlwaysImageItems are
            // grey. Of the rest, highlighted rows are red, selected rows use highlight text and
            // all others control text. The text is centred vertically: a row height of 16 and a
            // font height of 13 give an offset of (16-13)/2 = 1.
            e.Graphics.DrawString(Items[e.Index].ToString(), 
                e.Font, 
                !CheckedIndices.Contains(e.Index) && !AlwaysChecked && (AlwaysImageItems == null || !AlwaysImageItems.Contains(e.Index)) ? 
                    SystemBrushes.GrayText : ((HighlightedItems != null && HighlightedItems.Contains(e.Index)) ? 
                        Brushes.Red : 
                        ((e.State & DrawItemState.Selected) > 0 ? 
                            SystemBrushes.HighlightText : 
                            SystemBrushes.ControlText )), 
                ix,
                e.Bounds.Y+((e.Bounds.Height-e.Font.Height)/2));
            // The focus rectangle starts after the check column, so it frames only the image and
            // text.
            if (Focused && (e.State & DrawItemState.Selected) > 0)
                ControlPaint.DrawFocusRectangle(e.Graphics, new Rectangle(e.Bounds.X + e.Bounds.Height, e.Bounds.Y, e.Bounds.Width - e.Bounds.Height, e.Bounds.Height));	
        }

        /// <summary>
        /// Custom processing of mouse messages
        /// </summary>
        protected override void WndProc(ref Message m) 
        {
            // Both handled mouse messages use the current cursor position in client coordinates to
            // find the row.
            if (m.Msg == 0x203 || m.Msg == 0x201) {
                Point   pt      = PointToClient(Cursor.Position);
                int     index   = IndexFromPoint(pt);
                // A click below the last item is swallowed and never reaches the base control.
                if (index == -1)
                    return;

                bool    bCheck  = false;
                // The check hit zone starts at x = 1 minus the scroll position from GetScrollPos
                // and spans the item height minus 2. For an item height of 16 and no scroll, that
                // is x from 1 to 15, matching the glyph area drawn by OnDrawItem.
                int     ix      = 1 - User32.GetScrollPos(Handle, 0);
                if (pt.X >= ix && pt.X <= ix + GetItemHeight(index) - 2)
                    bCheck = true;
                if( bCheck ) {
                    // In the check column only the 0x201 message toggles. Both messages return
                    // early, so the base control never sees the click and the selection does not
                    // move.
                    if (m.Msg == 0x201) {
                        this.SetItemChecked(index, !GetItemChecked(index));
                        Invalidate(GetItemRectangle(index));
                    }
                    return;
                } else {
                    // Outside the check column, 0x203 toggles the item. A 0x201 on the already
                    // selected row is also swallowed, so only clicks on another row reach the base
                    // and change the selection.
                    if (m.Msg == 0x203) {
                        this.SetItemChecked(index, !GetItemChecked(index));
                        Invalidate(GetItemRectangle(index));
                    }
                    if (index == SelectedIndex)
                        return;
                }
            }
            base.WndProc(ref m);  	
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Keep this for designer backwards compatibility only
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion

    }
}
