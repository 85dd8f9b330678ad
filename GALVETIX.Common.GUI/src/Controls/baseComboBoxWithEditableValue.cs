/*
 * Combo box that tracks whether typed text is uncommitted and commits it on Enter. Editing sets a
 * dirty flag in OnTextChanged. Enter while dirty runs OnValidating, which passes to the base only
 * while dirty, so Validating handlers see only real edits. Escape while dirty raises EscapeKey.
 * Setting Text from code or changing the selection clears the flag. After a selection change,
 * PostponedSelectedIndexChanged is posted through BeginInvoke, so its listeners run after the
 * current message has been handled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GALVETIX.Common.Utils;
using GALVETIX.Common.GUI.Win32;

namespace GALVETIX.Common.GUI.Controls
{
    /// <summary>
    /// Summary description for baseComboBoxWithEditableValue.
    /// </summary>
    public class baseComboBoxWithEditableValue : ComboBox
    {
        #region EventHandling
        public event EventHandler EscapeKey;
        public event EventHandler PostponedSelectedIndexChanged;
        #endregion

        #region Instance Variables
        /// <summary>
        /// Indicates whther user input has not yet been committed
        /// </summary>
        private bool _dirty = false;
        #endregion

        #region Constructors
        public baseComboBoxWithEditableValue()
        {
        }
        #endregion
        #region Private Properties
        private bool IsDirty
        {
            set 
            { 
                _dirty = value; 
            }
            get
            {
                return _dirty;
            }
        }
        #endregion

        #region Public Properties

        public override string Text
        {
            get { return base.Text;}
            set
            {
                base.Text = value;
                // The flag is cleared after base.Text is set because the base setter raises
                // OnTextChanged, which marks the box dirty; a value set in code would otherwise
                // count as an uncommitted edit.
                _dirty = false;
            }
        }
        #endregion

        #region OS Messages Handling

        public override bool PreProcessMessage(ref Message msg)
        {
            switch ((Msgs)msg.Msg) {
                case Msgs.WM_KEYDOWN:
                    // Keys pressed on a clean box go to the base unchanged.
                    if (IsDirty) {
                        switch ((int)msg.WParam) {
                            case (int) Keys.Enter:
                                // OnValidating is called before IsDirty is cleared, because the
                                // override below passes validation to the base only while the box
                                // is dirty.
                                OnValidating(new CancelEventArgs(false));
                                IsDirty = false;
                                if (Enabled)
                                    SelectAll();
                                // Returning true consumes Enter here, so it is not processed
                                // further.
                                return true;
                            case (int) Keys.Escape:
                                // The typed text is kept as it is; only the dirty flag is cleared
                                // and the text selected.
                                if (EscapeKey != null)
                                    EscapeKey.Invoke(this, new EventArgs());	
                                IsDirty = false;
                                SelectAll();
                                return EscapeKey != null;  // make sure .NET doesn't handle the key if not application - that may close dialog
                        }
                    }
                    break;
            }
            return base.PreProcessMessage(ref msg);
        }

        /// <summary>
        /// Custom logic to detect dirty state
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            IsDirty = true;
            base.OnTextChanged(e);
        }
        /// <summary>
        /// We need to postpone selection change because otherwise dependent datagrid data would
        /// get out of sync with the cell currently being edited. It is not guaranteed which control
        /// will get focus first.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // A picked item replaces any typed text, so nothing is left uncommitted.
            IsDirty = false;
            base.OnSelectedIndexChanged(e);
            // BeginInvoke needs a window handle; without one, the postponed event is not raised
            // for this change.
            if (IsHandleCreated) {
                BeginInvoke(new GUIUtil.NoParamMethod(PostponeSelectedIndexChanged));
            }
        }

        /// <summary>
        /// Called after OnSelectedIndexChanged finished processing and handle has beenm recreated
        /// </summary>
        protected void OnPostponedSelectedIndexChanged(EventArgs e)
        {
            if (PostponedSelectedIndexChanged != null)
                PostponedSelectedIndexChanged(this, e);
        }

        /// <summary>
        /// Make sure focus-based behavior does not happen if value wasn't changed
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            // On a clean box the base is skipped, so Validating handlers do not run when focus
            // leaves without an edit.
            if (IsDirty)
                base.OnValidating(e);
        }
        #endregion

        #region Private Methods

        private void PostponeSelectedIndexChanged()
        {
            OnPostponedSelectedIndexChanged(new EventArgs());
        }
        #endregion		
    }
}
