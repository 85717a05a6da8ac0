/*
 * Wraps either a form or a tab page, so both can sit in one list and be shown by their Text.
 */
using System.Windows.Forms;

namespace LanvoTia
{
    class ReferencedToForm
    {
        private Form referencedForm;
        private TabPage referencedTabPage ;

        /// <summary>
        /// Each constructor sets one field and leaves the other null.
        /// </summary>
        public ReferencedToForm(Form form)
        {
            this.referencedForm = form;
        }

        public ReferencedToForm(TabPage tabPage)
        {
            this.referencedTabPage  = tabPage;
        }

        public Form ReferenceForm
        {
            get { return this.referencedForm; }
        }
        public TabPage ReferenceTabPage
        {
            get { return this.referencedTabPage ; }
        }

        public override string ToString()
        {
            // Uses the form's text first, then the tab page's. With neither set, for example when
            // null was passed in, it returns an error string with the type name.
            if (this.referencedForm != null)
            {
                return this.referencedForm.Text;
            }
            if (this.referencedTabPage  != null)
            {
                return this.referencedTabPage .Text;
            }
            return "Error : " + this.GetType().ToString();
        }
    }
}
