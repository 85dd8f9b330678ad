/*
 * Button whose FlatStyle always stays System: the property setter ignores the assigned value, so
 * setting another style from the designer or from code has no effect.
 */
using System.Windows.Forms;

namespace GALVETIX.Common.GUI.Controls
{
    /// <summary>
    /// Summary description for baseButton.
    /// </summary>
    public class baseButton : Button
    {
        public baseButton()
        {
        }

        public FlatStyle FlatStyle
        {
            get 
            {
                return base.FlatStyle;
            }
            set 
            {
                base.FlatStyle = FlatStyle.System; // only System supports tooltips
            }
        }
    }
}
