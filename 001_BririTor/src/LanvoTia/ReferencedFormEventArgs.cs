/*
 * Event data that carries a list of forms or tab pages. It holds the list by reference, so later
 * changes by the sender show through.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LanvoTia
{
    class ReferencedFormEventArgs : EventArgs
    {
        private List<ReferencedToForm> forms;

        internal List<ReferencedToForm> Forms
        {
            get { return this.forms; }
        }

        internal ReferencedFormEventArgs(List<ReferencedToForm> forms)
        {
            this.forms = forms;
        }
    }
}
