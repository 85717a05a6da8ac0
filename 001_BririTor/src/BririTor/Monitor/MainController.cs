/*
 * Routes main-window commands to the MDI child pages, casting each child to FormMDIChild. Each
 * query or action reads the main form's active child or walks all its children at call time, and
 * the controller keeps no state of its own. It also rebuilds the window-list menu: the items it
 * adds are tagged with MdiWindowListItem so the next rebuild can find and drop them. Clicks on
 * those items either activate a page or open the more-windows dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanvoTia;

namespace BririTor.Monitor
{
	/// <summary>
	/// Mediates between the main form and its MDI children. Every child is treated as a
	/// FormMDIChild.
	/// </summary>
	public class MainController : IMonitorWindow
	{
        /// <summary>
        /// The only reference kept. The child list and active child are always read from it afresh
        /// rather than cached.
        /// </summary>
        private FormMain _mainForm;

        public MainController(FormMain form)
        {
            _mainForm = form;
        }

        public void cleanUp()
        {
            FormMDIChild tracerPage;
            foreach (Form f in _mainForm.MdiChildren)
            {
                tracerPage = f as FormMDIChild;
                tracerPage.Close();
            }
        }

        /// <summary>
        /// Yields null when no page is active, so callers must check before using the text box.
        /// </summary>
        public TextBoxTraceView getActiveTextBox()
        {
            {
                if (_mainForm.ActiveMdiChild == null)
                    return null;
                return ((FormMDIChild)_mainForm.ActiveMdiChild).GetTextBox();
            }
        }

        /// <summary>
        /// Does nothing when no page is active. The warn-before-clearing option is read fresh on each call.
        /// </summary>
        public void clearAll()
        {
            if (_mainForm.ActiveMdiChild == null)
                return;
            ((FormMDIChild)_mainForm.ActiveMdiChild).Clear(Options.GetInstance().GetWarnClear());
        }

        public IProtocol getMonitorServerCallback()
        {
            // Hands out whatever FormMDIChild.CreateChild builds for the main form, typed as the
            // protocol callback.
            return FormMDIChild.CreateChild(_mainForm);
        }

        public void setupWindowsMenu(ToolStripMenuItem toolStripMenuItem)
        {
            // Tagged items are collected first and removed in a second pass, since removing from
            // DropDownItems inside the foreach would break the enumeration.
            List<ToolStripMenuItem> itemlist = new List<ToolStripMenuItem>();

            foreach (object obj in toolStripMenuItem.DropDownItems)
            {
                ToolStripMenuItem item = obj as ToolStripMenuItem;
                if ((item != null) &&
                    (item.Tag is MdiWindowListItem) )
                {
                    itemlist.Add(item);
                }   
            }

            foreach (ToolStripMenuItem item in itemlist)
            {
                toolStripMenuItem.DropDownItems.Remove(item);
            }

            // Numbers start at 1 and become keyboard mnemonics through the leading ampersand.
            int start = 1;
            string text;
            ToolStripMenuItem windowItem;

            bool foundActiveWindow = false;
            foreach (Form f in _mainForm.MdiChildren)
            {
                // The last numbered slot is kept for the active window. With 12 pages and the 11th
                // active, pages 1 to 8 get numbers 1 to 8, pages 9 and 10 are skipped, and page 11
                // gets number 9. With no active page, every page is skipped at that slot, so only
                // 8 are listed.
                if ((start == MaxMdiWindowsInList) && (!foundActiveWindow) && (f != _mainForm.ActiveMdiChild))
                    continue;

                text = f.Text;
                windowItem = new ToolStripMenuItem("&" + start.ToString() + " " + text);
                ++start;
                windowItem.Tag = new MdiWindowListItem(f);
                windowItem.Click += new EventHandler(OnSelectMdiChild);
                if (f == _mainForm.ActiveMdiChild)
                {
                    windowItem.Checked = true;
                    foundActiveWindow = true;
                }
                toolStripMenuItem.DropDownItems.Add(windowItem);
                // Stops after the ninth numbered item, so later pages are reachable only through
                // the dialog.
                if (start == MaxMdiWindowsInList+1)
                    break;
            }

            {
                // This entry's tag holds no form, which SelectMdiChild treats as a request for the
                // full window dialog.
                ToolStripMenuItem windowItem2 = new ToolStripMenuItem("&Windows...");
                windowItem2.Tag = new MdiWindowListItem();
                windowItem2.Click += new EventHandler(OnSelectMdiChild);
                toolStripMenuItem.DropDownItems.Add(windowItem2);
            }
        }

        public string getActiveText()
        {
            {
                // Returns an empty string rather than null when no page is active.
                if (_mainForm.ActiveMdiChild == null)
                    return "";
                FormMDIChild p = _mainForm.ActiveMdiChild as FormMDIChild;
                return p.GetText();
            }
        }

        public bool isSaveAsFeatureEnabled()
        {
            {
                // Save As is offered only when a page is active and holds at least one line.
                if (_mainForm.ActiveMdiChild == null)
                    return false;
                FormMDIChild p = _mainForm.ActiveMdiChild as FormMDIChild;
                return p.GetLineCount() > 0;
            }
        }

        public void setViewOptions()
        {
            foreach (Form f in _mainForm.MdiChildren) ((FormMDIChild)f).ApplyOptions();
        }

        public void closeTab()
        {
        }

        public string MdiSizeInfo
        {
            get
            {
                // Lists each page's text length in whole thousands of characters, in child order.
                // For example, pages of 2500 and 800 characters give "{MDI: 2 | 0 }", and no pages
                // give "{MDI:  }".
                string info = "{MDI: ";
                bool first = true;
                FormMDIChild page;
                foreach (Form f in _mainForm.MdiChildren)
                {
                    page = (FormMDIChild)f;
                    if (!first)
                        info += " | ";
                    first = false;
                    info += (page.GetText().Length / 1000).ToString();
                }
                info += " }";
                return info;
            }
        }

        public void limitTextSize(long maxSize)
        {
            FormMDIChild page;
            // The same limit is passed to every page, and each page applies it itself.
            foreach (Form f in _mainForm.MdiChildren)
            {
                page = (FormMDIChild)f;
                page.LimitTextSize(maxSize);
            }
        }
 
        private void OnSelectMdiChild(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            SelectMdiChild(item);
        }

        private void SelectMdiChild(ToolStripMenuItem item)
        {
            if (item == null) return;
            MdiWindowListItem win = item.Tag as MdiWindowListItem;
            if (win == null) return;
            
            // A tag with a form comes from a numbered entry, while the "Windows..." entry leads on
            // to the dialog below.
            if (win.MdiChild != null)
            {
                // user has selected an existing window in the menu,
                // activate this page
                win.MdiChild.Activate();
                return;
            }

            // The using block disposes the dialog whatever it returns.
            using (DialogMoreWindows dlg = new DialogMoreWindows(_mainForm))
            {
                // Pages deleted from inside the dialog are closed at once through
                // CloseSelectedPagesHandler, while the dialog stays open.
                dlg.DeleteWindows += new DialogMoreWindows.ActionWindows(CloseSelectedPagesHandler);
                if (DialogResult.OK == dlg.ShowDialog(_mainForm))
                {
                    Form f = dlg.SelectedChildForm;
                    // OK with no selection simply leaves the current page active.
                    if (f != null)
                    {
                        f.Activate();
                    }
                }
            }
        }

        void CloseSelectedPagesHandler(object sender, ReferencedFormEventArgs e)
        {
            // Each form named in the event args is closed through the page's own
            // close-while-dialog-open path.
            foreach (ReferencedToForm titem in e.Forms)
            {
                ((FormMDIChild)titem.ReferenceForm).CloseWhileDialogOpen();
            }
        }

        /// <summary>
        /// Caps the numbered window entries at nine, matching the single-digit mnemonics.
        /// </summary>
        internal const byte MaxMdiWindowsInList = 9;
    }

    /// <summary>
    /// This class is used to decorate the menu items with additional info.
    /// </summary>
    public class MdiWindowListItem
    {
        public MdiWindowListItem(Form mdiChild)
        {
            // Links a menu entry to the page it activates.
            _mdiChild = mdiChild;
        }

        public MdiWindowListItem()
        {
            // A null child marks the entry that opens the more-windows dialog.
            _mdiChild = null;
        }

        public Form MdiChild
        {
            get { return _mdiChild; }
        }

        Form _mdiChild;
    }
}
