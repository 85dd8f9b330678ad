/*
 * Numeric input that caps its value at Maximum. Every Value assignment goes through
 * AcceptableValue. Setting Maximum reassigns the current value so it is capped again, and
 * validation caps once more before the base handlers run. Entering the control selects the whole
 * text, so typing replaces it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALVETIX.Common.GUI.Controls
{
    /// <summary>
    /// Summary description for baseNumericUpDown.
    /// </summary>
    public class baseNumericUpDown : NumericUpDown
    {
        public decimal Maximum
        {
            get
            {
                return base.Maximum;
            }
            set
            {
                base.Maximum = value;
                // Reassigning Value runs it through AcceptableValue; for example, a value of 150
                // after Maximum is set to 100 leaves Value at 100.
                Value = Value;
            }
        }
        public decimal Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = AcceptableValue(value);
            }
        }

        private decimal _incrementAlternate = 1;
        /// <summary>
        /// Step of the up and down buttons and arrow keys while Shift is held.
        /// </summary>
        public decimal IncrementAlternate
        {
            get
            {
                return _incrementAlternate;
            }
            set
            {
                _incrementAlternate = value;
            }
        }

        public baseNumericUpDown()
        {
        }

        public override void UpButton()
        {
            if ((ModifierKeys & Keys.Shift) == Keys.Shift)
                Value = Value + IncrementAlternate;
            else
                base.UpButton();
        }

        public override void DownButton()
        {
            if ((ModifierKeys & Keys.Shift) == Keys.Shift)
                Value = Math.Max(Value - IncrementAlternate, Minimum);
            else
                base.DownButton();
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            Value = AcceptableValue(Value);

            base.OnValidating(e);
        }

        private decimal AcceptableValue(decimal val)
        {
            // Only the upper bound is applied here; Minimum is not consulted.
            return Math.Min(val, Maximum);
        }

        protected override void OnEnter(EventArgs e)
        {
            Select(0, Text.Length);
            base.OnEnter(e);
        }
    }
}
