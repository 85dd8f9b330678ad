/*
 * Design-time support for wizard pages: the designer offers a "Remove Page" verb that deletes the
 * page inside one designer transaction. When the page sits in a Wizard, the wizard is announced as
 * changing, the page is taken out of both its Pages list and its Controls, and the change is
 * announced. The page is then destroyed through the designer host. Otherwise the page is only
 * disposed between change notifications. Committing the transaction groups these steps as a single
 * undoable action.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace GALVETIX.Common.GUI.Controls.Wizard
{
    /// <summary>
    /// This class is a designer of the WizardPage. 
    /// Designer provides a context menu that allows "Remove Page" action 
    /// to the form designer.
    /// <see cref="NS.Common.GUI.Controls.Wizard"/>
    /// <see cref="NS.Common.GUI.Controls.WizardPage"/>
    /// </summary>		
    public class WizardPageDesigner : ParentControlDesigner
    {
        /// <summary>
        /// Overrides the Verbs of the WizardPageDesigner and provides a menu item.
        /// </summary>
        public override DesignerVerbCollection Verbs
        {
            get
            {
                // A new collection is built on every read, holding one verb bound to
                // handleRemovePage.
                DesignerVerbCollection verbs = new DesignerVerbCollection();
                verbs.Add(new DesignerVerb("Remove Page",new EventHandler(handleRemovePage)));
                return verbs;
            }
        }

        /// <summary>
        /// This method find the root component of the control and removes the 
        /// control from the form.
        /// </summary>
        private void handleRemovePage(object sender, EventArgs e)
        {			
            WizardPage  p = this.Control as WizardPage;
			
            IDesignerHost host =  (IDesignerHost) this.GetService(typeof(IDesignerHost));
            IComponentChangeService changeService = 
                (IComponentChangeService) this.GetService(typeof(IComponentChangeService));
            // The transaction is opened before any change so that every step below is recorded as
            // one unit.
            DesignerTransaction trans = host.CreateTransaction("Remove Page");
			
            if (p.Parent is Wizard)
            {
                Wizard wiz = p.Parent as Wizard;
                // The changing/changed pair around the two removals lets the designer record and
                // serialize the wizard's new state; removing from both Pages and Controls keeps
                // its page list and its child controls consistent.
                changeService.OnComponentChanging(wiz,null);
                wiz.Pages.Remove(p);
                wiz.Controls.Remove(p);
                changeService.OnComponentChanged(wiz, null, null, null);
                // DestroyComponent is called only after the wizard no longer refers to the page,
                // and removes the page from the design container.
                host.DestroyComponent(p);
            }
            else
            {
                changeService.OnComponentChanging(p, null);
                p.Dispose();
                changeService.OnComponentChanged(p, null, null, null);
            }
            trans.Commit();
        }
    }
}
