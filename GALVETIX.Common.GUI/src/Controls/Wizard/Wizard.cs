/*
 * A wizard control: the pages it holds, kept in Pages beside its Controls.
 */
using System.Collections;
using System.Windows.Forms;

namespace GALVETIX.Common.GUI.Controls.Wizard
{
    public class Wizard : UserControl
    {
        private ArrayList _pages = new ArrayList();

        public ArrayList Pages
        {
            get { return _pages; }
        }
    }
}
