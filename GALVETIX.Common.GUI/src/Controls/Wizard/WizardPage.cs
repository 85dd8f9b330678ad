/*
 * A page of a Wizard; at design time WizardPageDesigner offers "Remove Page" for it.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace GALVETIX.Common.GUI.Controls.Wizard
{
    [Designer(typeof(WizardPageDesigner))]
    public class WizardPage : Panel
    {
    }
}
